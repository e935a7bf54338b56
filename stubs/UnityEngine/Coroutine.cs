// Stand-in for the Unity 4 engine (UnityEngine.dll): coroutines. A coroutine runs to its first
// yield at once, then resumes once a frame after Update when what it waits for is done: the next
// frame (null), scaled time (WaitForSeconds), a nested coroutine, or a WWW.
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_fSeconds;
		public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly string m_szName;
		internal bool m_bDone;
		readonly IEnumerator m_Routine;
		int m_iLastFrame = -1;
		float m_fWakeTime;
		object m_WaitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_szName = name;
		}

		internal bool Ready()
		{
			if (Engine.FrameCount <= m_iLastFrame) return false;
			if (m_WaitFor is Coroutine) return ((Coroutine)m_WaitFor).m_bDone;
			if (m_WaitFor is WWW) return ((WWW)m_WaitFor).isDone;
			return Time.time >= m_fWakeTime;
		}

		internal void Resume()
		{
			m_iLastFrame = Engine.FrameCount;
			m_WaitFor = null;
			m_fWakeTime = 0;
			bool more;
			try { more = m_Routine.MoveNext(); }
			catch (System.Exception e) { Engine.LogException(e); more = false; }
			if (!more) { m_bDone = true; return; }
			object current = m_Routine.Current;
			if (current is WaitForSeconds) m_fWakeTime = Time.time + ((WaitForSeconds)current).m_fSeconds;
			else if (current is IEnumerator) m_WaitFor = m_Owner.StartCoroutine((IEnumerator)current);
			else m_WaitFor = current;
			if (m_WaitFor is Coroutine && ((Coroutine)m_WaitFor).m_bDone) m_WaitFor = null;
		}
	}
}
