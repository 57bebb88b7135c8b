/*
 * Menu screen: sets the window size and opens the help and resolution panels. The chosen size is
 * kept in the static Width and Height, which Game.Awake reapplies after "Gold Miner" loads.
 */
using UnityEngine;

public class MENU : MonoBehaviour
{
    //窗口大小调整
    public static int Width;//全局变量 将窗口大小传递
    public static int Height;
    public GameObject ScreenPanel;
    public GameObject HelpPanel;
    bool pause=false; 
	//分辨率设置
    public void screen1600_900()
	{
        Width = 1600;
        Height = 900;
        Screen.SetResolution(Width, Height, false);
		ScreenPanel.SetActive(false);
	}

    public void screen1280_720()
	{
        Width = 1280;
        Height = 720;
        Screen.SetResolution(Width, Height, false);
		ScreenPanel.SetActive(false);
	}
    //默认初始大小
	void Awake()
	{
		// Runs each time the menu scene loads, so returning to the menu resets the window to
		// 800x600 while Width and Height keep the last choice.
		Screen.SetResolution(800, 600, false);
	}
	//加载的时候关闭面板
    void Start()
	{
		ScreenPanel.SetActive(false);
		HelpPanel.SetActive(false);
	}
    //开始
	public void OnclickStart()
	{
		Application.LoadLevel("Gold Miner");
	}
	//帮助界面退出
	public void OnclickBackHelp()
	{
		HelpPanel.SetActive(false);
	}
	//游戏退出
	public void Onclickquit()
	{
		Application.Quit();
	}
	//打开分辨率面板
	public void OnclickOption()
	{
		ScreenPanel.SetActive(true);
	}
	//打开帮助
	public void OnclickHelp()
	{
		HelpPanel.SetActive(true);
	}

    void Update()
    {
    
    }
}
