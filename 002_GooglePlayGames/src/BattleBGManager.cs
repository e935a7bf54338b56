/*
 * Keeps one shared instance, found in the scene or made on first use, whose Play_Critical plays
 * the shake clip on its Animation component.
 */
using UnityEngine;

public class BattleBGManager : MonoBehaviour
{
	static private BattleBGManager s_Instance = null;
	//バトル関連系のマネージャー起動
	static public BattleBGManager instance
	{
		get
		{
			if( s_Instance == null)
			{
				s_Instance = FindObjectOfType( typeof( BattleBGManager)) as BattleBGManager;
				if( s_Instance == null )
				{
					//シーン上に見つからなかったら動的に生成してあげる場処理になってる。
					GameObject obj = new GameObject( "BattleBGManager");
					s_Instance = obj.AddComponent( typeof( BattleBGManager)) as BattleBGManager;
				}
			}
			return s_Instance;
		}
	}
	//アプリ終了した時に呼ばれるので、自身で使用したものを開放してあげる
	void OnApplicationQuit()
	{
		// Clearing the reference makes a later lookup search again instead of returning the old
		// one.
		s_Instance = null;
	}

	public void Play_Critical()
	{
		animation.Play( "ca_Battle_shake");
	}
}
