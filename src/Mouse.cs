/*
 * Grabbable object worth 10 that patrols sideways. Each GameUpdate moves it 0.002 along x, turning
 * at −7.6 and 7.8. Once grabbed it follows the hook, and when the claw swings again it adds 10,
 * restores Nonespeed and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Mouse : GameBehaviour
{
    //物体附着
    public GameObject gouzi;
    public float Holdspeed = 0.002f;//抓取物体后的移速
    bool IsMove = false;
    public bool runright=false;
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
        if(runright == true)
        {
            transform.position += new Vector3(0.002f, 0, 0);
        }
        if(runright == false)
        {
            transform.position += new Vector3(-0.002f, 0, 0);
        }
        // Example: heading left at x −7.601, runright becomes true, so the next frame moves it to
        // −7.599.
        if(transform.position.x <= -7.6f)
        {
            runright = true;
        }
        if(transform.position.x >= 7.8f)
        {
            runright = false;
        }

        if (IsMove == true)
        {
            // While held, this overwrites the patrol step above, so the object stays on the hook.
            transform.position = gouzi.transform.position;
            if (Game.instance.GameState==state.XUANZHUAN)
            {
                 Game.instance.Nonespeed = 0.01f;
                 Game.instance.source += 10;
                 Game.instance.showsource();
                 Destroy(this.gameObject);
            }
        }
    }
}
