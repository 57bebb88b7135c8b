/*
 * Runs one round of a claw-grabbing game: a rotating claw, a shop, a countdown timer and the
 * end-of-round result. Update is a state machine: XUANZHUAN swings this object, DownArrow switches
 * to SHENCHANG to stretch shengzi, and the hook's collisions switch to SHOUHUI to pull it back.
 * Grabbable objects write Nonespeed and Dragobject through the static instance, which the potion
 * and bomb buttons then read. Each unpaused frame also calls GameUpdate on every GameBehaviour in
 * the scene, so the hook and the objects stop whenever pause is true. The round ends when timego
 * reaches zero: 800 or more wins, and the best score is kept in PlayerPrefs under "Highest".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Claw states; gouzi sets SHOUHUI on contact, and Update handles the other two transitions.
/// </summary>
public enum state
{
XUANZHUAN,          //爪子状态一，旋转中
SHENCHANG,          //爪子状态二，拿到物体，伸长中
SHOUHUI             //爪子状态三  缩短中
}


public class Game : MonoBehaviour
{
	public GameObject shengzi;

    public state GameState;

    public Text sourcetext;
    public Text Highesttext;
    public Text winhighesttext;
    public Text winsourcetext;
    public Text scoretext;
    public Text timetext;

    public Text dalitext;
    public Text boomtext;
    public Text timeyaotext;
    public Text shopgoldtext;

    public Text informationtext;

    public int source;

    /// <summary>
    /// Every item count starts at 2 and rises by one per purchase.
    /// </summary>
    public int dalicount=2;
    public int boomcount=2;
    public int timecount=2;
    /// <summary>
    /// Change in shengzi's y scale each frame, not multiplied by deltaTime. A grabbed object lowers
    /// it to its own Holdspeed, and delivery, a potion or a bomb sets it back to 0.01.
    /// </summary>
    public float Nonespeed = 0.02f;
    /// <summary>
    /// Seconds left; Update subtracts Time.deltaTime from it only while not paused.
    /// </summary>
    public float timego=60;
    
    /// <summary>
    /// Set by whichever object the hook last grabbed; dali and baozha do nothing while it is null,
    /// which includes after Unity has destroyed it.
    /// </summary>
    public GameObject Dragobject;//旋转物体
    public GameObject Booma;//生成炸弹
    public GameObject Goutran;//销毁物体的位置
    //游戏结束、获胜面板
    public GameObject GameoverPanel;
    public GameObject ShopPanel;
    public bool pause = false;
    public bool Gameover;
     public GameObject WingamePanel;
    public bool Winover;
    //链接文本信息
    public void Entertriggerdali()
    {
        informationtext.text = "大力药水，单价50，用于拖拽金矿时进行加速\n";
    }
    public void exitdali()
    {
        informationtext.text = "";
    }
    public void Enterboom()
    {
        informationtext.text = "炸弹，单价50，用于拖拽金矿时销毁物体\n";
    }
    public void exitboom()
    {
        informationtext.text = "";
    }
    public void  Entertimeyaoshui()
    {
        informationtext.text = "时间药剂，单价100，用于增加剩余时间";
    }
    public void exittimeyao()
    {
        informationtext.text = "";
    }
    //购买
    public void Onclickshopdali()
    {
        // Example: source 120 becomes 70 and dalicount 2 becomes 3; with source 40 nothing changes
        // and only the message is shown.
        if(source>=50)
        {
            source-=50;//每使用一次将对应价格递减
            showsource();
            showshopgold();
            dalicount++;//增加对应数量
            dalitext.text = dalicount.ToString();
        }
        else
        {
             informationtext.text = "马化腾：只要你充够钱，你就能变得无比强大\n";
        }
    }
     public void Onclickshopzhadan()
    {
                if(source>=50)
        {
            source-=50;
            showsource();
            showshopgold();
            boomcount++;
            boomtext.text = boomcount.ToString();
        }
                   else
        {
             informationtext.text = "马化腾：只要你充够钱，你就能变得无比强大\n";
        }
    }
     public void Onclickshoptime()
    {
                if(source>=100)
        {
            source-=100;
            showsource();
            showshopgold();
            timecount++;
            timeyaotext.text = timecount.ToString();
        }
                   else
        {
             informationtext.text = "马化腾：只要你充够钱，你就能变得无比强大\n";
        }
    }
    //初始化文本
    public void showdalitext()
    {
        dalitext.text = dalicount.ToString();
    }
    public void showboomtext()
    {
        boomtext.text = boomcount.ToString();
    }
    public void showtimeText()
    {
        timeyaotext.text = timecount.ToString();
    }
    public void showshopgold()
    {
        shopgoldtext.text = source.ToString();
    }

    //暂停游戏
    public void OnClickstop()
	{
        // Pressing again only clears pause, unless the round has ended; the shop panel stays open
        // until Onclickbackshop.
        if (pause == false)
        {
            pause = true;
            ShopPanel.SetActive(true);
            shopgoldtext.text =source.ToString();
        }
        else
        {
            pause = Gameover || Winover;
        }
	}
    //按钮功能
    //回到杂货铺
    public void Onclickbackshop()
    {
       ShopPanel.SetActive(false);
       // Resumes play only if the round has not ended, so a finished round stays frozen after the
       // shop closes.
       pause = Gameover || Winover;
    }
    //菜单按钮
    public void Onclickmenu()
    {
        Application.LoadLevel("MENU");
    }
    //下一关
    public void OnclickNextGame()
    {
        Application.LoadLevel("Gold Miner");
    }
      //显示金币
	public void showsource()
	{
		sourcetext.text = source.ToString();
	}
    //全局参数：将窗口大小赋值给Game窗口
	void Awake()
	{
		// If the menu never set a size, MENU.Width and MENU.Height are still zero, and the window
		// keeps the menu's 800x600.
		if (MENU.Width > 0)
			Screen.SetResolution(MENU.Width, MENU.Height, false);
        // Set in Awake so that objects grabbed later in the scene can already reach this
        // controller through Game.instance.
        instance = this;
	}
    /// <summary>
    /// Degrees added to z each frame while swinging; Update flips its sign at the swing limits.
    /// </summary>
    public float rota = 0.07f;

    //大力药水（移速加速，Holdspeed=0.01f）
    public void dali()
    {
        // Works only while retracting with an object held. Every Holdspeed is below 0.01, so
        // setting 0.01 always speeds up the pull.
        if (instance.GameState == state.SHOUHUI)
        {
            if(dalicount>0)
            {
             if(Dragobject!=null)
             {
            Nonespeed = 0.01f;
            dalicount--;
            showdalitext();
             }
            }
        }
    }
         
     //炸弹（销毁，Destroy）
    public void baozha()
    {
        if (instance.GameState == state.SHOUHUI)
        {
            if(boomcount>0)
            {
            if(Dragobject!=null)
             {
            // Spawns Booma at Goutran and destroys the held object before it can get back to
            // XUANZHUAN, so it adds no score; the claw then retracts empty at 0.01.
            Instantiate(Booma).transform.position =  Goutran.transform.position;
             Destroy(Dragobject);
            showsource();
            Nonespeed = 0.01f;
            boomcount--;
            showboomtext();
             }
            }
        }
    }
    //时间（countdown）
    public void Onclicktimegoy()
      {
        if (timecount > 0)
        {
            
            // Needs time left: for example, 5.3 becomes 15.3. The raw float shown here is replaced
            // by the rounded value on the next unpaused frame.
            if(timego >0)
            {
            timego = timego + 10;
            timecount--;
            timetext.text = timego.ToString();
            showtimeText();
            }
        }
    }
    void Start()
    {
        GameoverPanel.SetActive(false);
        WingamePanel.SetActive(false);
    }
   
    //计时器
     void Update()
     {
        if (pause == false)
        {
            timego = timego- Time.deltaTime;//计时器随着时间开始显示
            // The "0" format rounds to a whole number, so 59.6 is shown as 60.
            int show_time = int.Parse(timego.ToString("0"));
            timetext.text = show_time.ToString();
            //输入方向键下，爪子处于旋转状态时进行伸长
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                // DownArrow only launches the claw from the swinging state; it is ignored while
                // stretching or retracting.
                if (GameState == state.XUANZHUAN)
                    GameState = state.SHENCHANG;
            }
            //是否停止旋转
            if (GameState == state.XUANZHUAN)
            {
                transform.Rotate(new Vector3(0, 0, rota));//进行旋转，每调用一次旋转一次7
                //旋转角度判断，如果旋转到一定程度，选择对应的反弹值
                if(transform.eulerAngles.z > 60&&transform.eulerAngles.z < 180 || transform.eulerAngles.z > 180&&transform.eulerAngles.z < 300)
                {
                    rota = -rota;
                }
           
            }
           
               
            
            //伸长状态
            else if (GameState == state.SHENCHANG)
                shengzi.transform.localScale += new Vector3(0, Nonespeed, 0);
            else if (GameState == state.SHOUHUI)
            {
                shengzi.transform.localScale -= new Vector3(0,Nonespeed,0);//缩短速度
                // Once the scale drops below 1, it is snapped to exactly 1 and the claw swings
                // again. That return to XUANZHUAN is what lets the held object score and destroy
                // itself during the GameUpdate loop below.
                if (shengzi.transform.localScale.y < 1)
                {
                    shengzi.transform.localScale = new Vector3(1, 1, 1);//获得物体
                    GameState = state.XUANZHUAN;
                }
            }
            //更新
            foreach (var b in FindObjectsOfType<GameBehaviour>())
                b.GameUpdate();
            //游戏结束
            if(timego <= 0)
            {
                  // Below 800 the round is lost; both branches compare against the stored best
                  // score and replace it only when it is beaten.
                  if(source<800)
                  {
                        Gameover = true;
                        GameoverPanel.SetActive(true);
                        scoretext.text = source.ToString();
                        int Highetscore = PlayerPrefs.GetInt("Highest", 0);
                        if (Highetscore < source)
                        {
                        Highesttext.text = source.ToString();
                        PlayerPrefs.SetInt("Highest", source);
                        }
                        else
                        {
                 
                        Highesttext.text = Highetscore.ToString();
                        }
                     
                        
                   }
                   if(source>=800)
                   {
                        Winover = true;
                        WingamePanel.SetActive(true);
                        winsourcetext.text = source.ToString();

                        int Highetscore = PlayerPrefs.GetInt("Highest", 0);
                     if (Highetscore < source)
                     {
                        winhighesttext.text = source.ToString();
                        PlayerPrefs.SetInt("Highest", source);
                      }
                      else
                      {
                        winhighesttext.text = Highetscore.ToString();
                      }

                    }
                    // Freezes Update, so this end-of-round block runs only once.
                    pause = true;
                }
        }
     }
     public static Game instance;
}
