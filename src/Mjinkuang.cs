/*
 * Grabbable object worth 75. When the hook touches it, it slows the pull to its Holdspeed, marks
 * itself as Dragobject and follows the hook. Once the claw is back in XUANZHUAN, it adds its
 * value, restores Nonespeed and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Mjinkuang : GameBehaviour
{
    //物体附着
    public GameObject gouzi;
    public float Holdspeed = 0.005f;//抓取物体后的移速
    bool IsMove = false;
	void Start () {
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<gouzi>() != null)
        {
            // The flag is never cleared, because the object is destroyed once it has been
            // delivered.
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
            // XUANZHUAN is only reached after retraction finishes, so this check means the object
            // has arrived.
            if (Game.instance.GameState==state.XUANZHUAN)
            {
                Game.instance.Nonespeed = 0.01f;
                Game.instance.source += 75;
                Game.instance.showsource();
                Destroy(this.gameObject);
            }
        }
    }
}
