// Stand-in for the Unity 4 engine (UnityEngine.dll): WWW and WWWForm doing real HTTP with HttpClient,
// and AndroidJavaClass/AndroidJavaObject calling the stand-in registered under the Java class name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();
		static int s_iPending;

		/// <summary>Host side: how many requests are still on their way.</summary>
		public static int pendingCount { get { return s_iPending; } }
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_szError;
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) request.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (DictionaryEntry h in headers)
				{
					string key = h.Key.ToString(), value = h.Value.ToString();
					if (!request.Headers.TryAddWithoutValidation(key, value) && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation(key, value);
				}
			Interlocked.Increment(ref s_iPending);
			m_Task = Send(request);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token))
				{
					Dictionary<string, string> headers = new Dictionary<string, string>();
					headers["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					m_Headers = headers;
					if (!response.IsSuccessStatusCode) m_szError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_szError = e.Message;
			}
			finally
			{
				Interlocked.Decrement(ref s_iPending);
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Task.IsCompleted; } }
		public string error { get { return isDone ? m_szError : null; } }
		public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? m_Headers : new Dictionary<string, string>(); } }

		public Texture2D texture
		{
			get
			{
				// This gives a 1x1 texture that only holds the raw response bytes, whereas Unity
				// decodes PNG or JPG data into a texture of the image's own size.
				Texture2D t = new Texture2D(1, 1);
				t.m_Data = bytes;
				return t;
			}
		}

		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }

		public void Dispose() { m_Cancel.Cancel(); }
	}

	public class WWWForm
	{
		readonly List<string> m_Fields = new List<string>();

		public Hashtable headers
		{
			get
			{
				Hashtable h = new Hashtable();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}

		public void AddField(string fieldName, string value) { m_Fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value)); }

		public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", m_Fields)); } }
	}

	/// <summary>A Java object: here the instance of the stand-in class registered under its Java name.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal Type m_Class;
		internal object m_Target;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_Class = StandIn.AndroidJava.Find(className);
			m_Target = Activator.CreateInstance(m_Class, Unwrap(args));
		}

		internal AndroidJavaObject(Type cls, object target)
		{
			m_Class = cls;
			m_Target = target;
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args, false); }
		public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args, false)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, true); }
		public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args, true)); }
		public T Get<T>(string fieldName) { return Convert<T>(Member(fieldName, false)); }
		public T GetStatic<T>(string fieldName) { return Convert<T>(Member(fieldName, true)); }

		/// <summary>
		/// This releases nothing, whereas Unity's Dispose frees the underlying Java reference.
		/// </summary>
		public void Dispose() { }

		object Invoke(string methodName, object[] args, bool isStatic)
		{
			args = Unwrap(args);
			BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			// The first public method with that name and argument count is taken, whereas Unity
			// picks the Java method by a signature built from the argument types.
			foreach (MethodInfo m in m_Class.GetMethods(flags))
				if (m.Name == methodName && m.GetParameters().Length == args.Length)
					return m.Invoke(isStatic ? null : m_Target, args);
			// Unity reports this case as an AndroidJavaException rather than a plain Exception.
			throw new Exception("java.lang.NoSuchMethodError: no method with name='" + methodName + "' in " + m_Class.Name);
		}

		object Member(string fieldName, bool isStatic)
		{
			BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			object target = isStatic ? null : m_Target;
			FieldInfo f = m_Class.GetField(fieldName, flags);
			if (f != null) return f.GetValue(target);
			PropertyInfo p = m_Class.GetProperty(fieldName, flags);
			if (p != null) return p.GetValue(target);
			throw new Exception("java.lang.NoSuchFieldError: no field with name='" + fieldName + "' in " + m_Class.Name);
		}

		static object[] Unwrap(object[] args)
		{
			object[] result = new object[args == null ? 0 : args.Length];
			for (int i = 0; i < result.Length; i++)
				result[i] = args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).m_Target : args[i];
			return result;
		}

		static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
			if (value == null || value is T) return (T)value;
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(StandIn.AndroidJava.Find(className), null) { }
	}
}

namespace UnityEngine.StandIn
{
	/// <summary>The Java classes the stand-ins in stubs/Android play, by their Java class name.</summary>
	public static class AndroidJava
	{
		static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>();

		public static void Register(string javaClassName, Type standIn) { s_Classes[javaClassName] = standIn; }

		internal static Type Find(string javaClassName)
		{
			Type t;
			if (s_Classes.TryGetValue(javaClassName, out t)) return t;
			throw new Exception("java.lang.ClassNotFoundException: " + javaClassName);
		}
	}
}
