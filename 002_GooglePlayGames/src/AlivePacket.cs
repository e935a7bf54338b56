/*
 * Sends an ALIVE request through NetProcManager and records whether the reply reported success.
 * One instance is found or created on first access and kept across scene loads. Sending clears the
 * success flag, ReceiveMessage sets it from the reply's error code, and callers read or override
 * it afterwards.
 */
using UnityEngine;
using JsonFx.Json;

public class AlivePacket : MonoBehaviour {

	private static AlivePacket s_Instance = null;
	public static AlivePacket instance {
		get
		{
			if(s_Instance == null)
			{
				// Reuses a component already in the scene before creating a new GameObject.
				s_Instance = FindObjectOfType(typeof(AlivePacket)) as AlivePacket;
				if (s_Instance == null) {
					GameObject go = new GameObject("AlivePacket");
					s_Instance = go.AddComponent(typeof(AlivePacket)) as AlivePacket;
				}
			}
			return s_Instance;
		}
	}
	// Use this for initialization
	void Awake() {
		DontDestroyOnLoad (this);
		m_bReceiveSuccessFlag = false;
	}
		
	void OnApplicationQuit()
	{
		// Clearing the static reference makes a later access build a fresh instance.
		s_Instance = null;
	}

	public void AlivePacketSendMessage() {
		SendPacket sndPck = new SendPacket ();

		sndPck.iCommandTime = 0;

        // With post use off the packet is sent as a JSON string, otherwise as the object itself.
        if (!SettingManager.instance.GetPostUse())
        {
            string szSendMessage = JsonWriter.Serialize(sndPck);
            NetProcManager.instance.addStateCheckPacket(NetProcManager.NetMessageType.ALIVE, szSendMessage);
        }
        else {
            NetProcManager.instance.addStateCheckPostPacket(NetProcManager.NetMessageType.ALIVE, sndPck);
        }

        m_bReceiveSuccessFlag = false;      //初期化
    }

	public void ReceiveMessage(string strMessage) {
		ReceivePacket recvPck = JsonReader.Deserialize<ReceivePacket> (strMessage);
		
		// Any nonzero code, such as 1, leaves the flag false.
		if (recvPck.iErrorCode == 0) {
			m_bReceiveSuccessFlag = true;
		} else {
			m_bReceiveSuccessFlag = false;	//初期化
		}
	}

	public bool GetReceiveSuccessFlag() {
		return m_bReceiveSuccessFlag;
	}

	public void SetReceiveSuccessFlag(bool bFlag) {
		m_bReceiveSuccessFlag = bFlag;
	}

	class SendPacket
	{
		public long		iCommandTime;
	};

	class ReceivePacket
	{
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;
	};

	private bool m_bReceiveSuccessFlag;
}
