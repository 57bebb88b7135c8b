/*
 * Heavy object that is pulled back at 0.002 and adds nothing to source. Once the claw is back in
 * XUANZHUAN, it resets Nonespeed, refreshes the unchanged score text and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class rock : GameBehaviour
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
                Game.instance.showsource();
                Destroy(this.gameObject);
            }
        }
    }
}
