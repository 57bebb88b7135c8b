/*
 * The claw's hook. Hitting "game_bg" or any grabbable type switches the claw to SHOUHUI, and each
 * GameUpdate pins the hook to Nullgameobj's position so it follows the stretching rope.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gouzi : GameBehaviour
{
   public Transform Nullgameobj;//先创建一个空物体作为ptrentant，然后再赋值
	void Start () {
	
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		  // The object is matched by its name, so renaming it in the scene stops the claw from
		  // retracting when it reaches the edge.
		  if(other.gameObject.name=="game_bg")
		  {
			   Game.instance.GameState = state.SHOUHUI;
		  }
          if (other.GetComponent<kuangjin>() !=null||
              other.GetComponent<Mjinkuang>() != null||
              other.GetComponent<Sjinkuang>() != null||
              other.GetComponent<rock>() != null||
              other.GetComponent<zuanshi>() != null||
              other.GetComponent<Mouse>() != null)
              Game.instance.GameState = state.SHOUHUI;
    }
  
    public override void GameUpdate()
    {
        //附着，使钩子为挂具对应的子物体
        transform.position = Nullgameobj.position;
   }
}
