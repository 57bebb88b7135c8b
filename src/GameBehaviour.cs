/*
 * Base for objects that Game.Update drives through GameUpdate on each unpaused frame, instead of
 * through Unity's own Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public abstract class GameBehaviour : MonoBehaviour
{
	//更新
   public abstract void GameUpdate();
}
