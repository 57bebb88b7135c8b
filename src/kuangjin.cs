/*
 * Heaviest gold type: worth 100 and pulled back at 0.002. It follows the hook once touched, and
 * when the claw swings again it adds its value, resets Nonespeed and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class kuangjin : GameBehaviour
{
    //物体附着
    public GameObject gouzi;
    public float Holdspeed = 0.002f;//抓取物体后的移速
    bool IsMove = false;
	void Start () {
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<gouzi>() != null)
        {
            IsMove = true;
            Game.instance.Nonespeed = Holdspeed;
            Game.instance.Dragobject = this.gameObject;
        }
    }
    
    public override void GameUpdate()
    {
        if (IsMove == true)
        {
            transform.position = gouzi.transform.position;
            if (Game.instance.GameState==state.XUANZHUAN)
            {
                Game.instance.Nonespeed = 0.01f;
                Game.instance.source += 100;
                Game.instance.showsource();
                Destroy(this.gameObject);
            }
        }
    }
}
