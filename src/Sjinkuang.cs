/*
 * Grabbable object worth 50 that slows the pull to 0.007. When the hook touches it, it marks
 * itself as Dragobject and follows the hook. Once the claw is back in XUANZHUAN, it adds 50,
 * resets Nonespeed to 0.01 and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Sjinkuang : GameBehaviour
{
    //物体附着
    public GameObject gouzi;
    public float Holdspeed = 0.007f;//抓取物体后的移速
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
                Game.instance.source += 50;
                Game.instance.showsource();
                Destroy(this.gameObject);
            }
        }
    }
}
