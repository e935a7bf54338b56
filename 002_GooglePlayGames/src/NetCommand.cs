using UnityEngine;

/// <summary>
/// One queued request of NetProcManager: whether it is an interrupt, its message type and its
/// payload, the JsonFx text for a GET request or the SendPacket object for a POST request.
/// </summary>
public class NetCommand
{
	bool m_bInterrupt;
	NetProcManager.NetMessageType m_eMessageType;
	object m_Packet;

	public NetCommand(bool bInterrupt, NetProcManager.NetMessageType eMessageType, string strPacket)
	{
		m_bInterrupt = bInterrupt;
		m_eMessageType = eMessageType;
		m_Packet = strPacket;
	}

	public NetCommand(bool bInterrupt, NetProcManager.NetMessageType eMessageType, object ObjPacket)
	{
		m_bInterrupt = bInterrupt;
		m_eMessageType = eMessageType;
		m_Packet = ObjPacket;
	}

	public bool isInterrupt()
	{
		return m_bInterrupt;
	}

	public NetProcManager.NetMessageType getMessageType()
	{
		return m_eMessageType;
	}

	/// <summary>
	/// The JSON text of a GET command; null for a command queued as an object.
	/// </summary>
	public string getPacket()
	{
		return m_Packet as string;
	}

	public object getObject()
	{
		return m_Packet;
	}
}
