/*
 * Removes the GameObject this component is on when des is called.
 */
using UnityEngine;

public class destroy : MonoBehaviour
{
	//自我销毁
    public void des()
	{
		Destroy(this.gameObject);
	}
}
