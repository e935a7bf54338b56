using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Signs and encrypts the POST transport of NetProcManager (SettingManager.GetPostUse() true),
/// and checks and decrypts the server's reply. The scheme, which the server mirrors:
///   K    = UTF-8 bytes of SettingManager.m_strSecretKey, the secret the server holds too.
///   T    = the WZTIME header: DateTime.Now.Ticks at sending, as decimal digits.
///   J    = the JSON text of the request (NetProcManager's PostBodyJson).
///   HMAC = HMAC-SHA256.
///   VKEY header = lowercase hex of HMAC(K, UTF-8(T + J)), 64 characters.
///   AES key     = HMAC(K, UTF-8("key:" + T)), 32 bytes (AES-256).
///   AES IV      = the first 16 bytes of HMAC(K, UTF-8("iv:" + T)).
///   body        = AES-256-CBC with PKCS7 padding of UTF-8(J); NetProcManager sends it as its
///                 Base64 text in UTF-8 bytes (Content-Type text/html).
/// The reply is protected the same way with the server's own ticks: headers WZTIME (its T) and
/// VKEY (over its T and the reply JSON), body = Base64 text of the AES-256-CBC encryption of the
/// reply JSON under the key and IV of its T. A reply without both headers, with a body that is
/// not Base64 or does not decrypt, or whose VKEY does not match gives null (NetProcManager then
/// shows error 4000). Header names are read in upper case, as WWW.responseHeaders gives them.
/// </summary>
public class SecretManager : MonoBehaviour {
	#region Singleton:SecretManager
	private static SecretManager s_Instance=null;
	public static SecretManager instance{get{
			if(SecretManager.s_Instance==null){
				SecretManager.s_Instance=FindObjectOfType(typeof(SecretManager)) as SecretManager;
				if (SecretManager.s_Instance==null)
				{
					GameObject obj = new GameObject("SecretManager");
					SecretManager.s_Instance=obj.AddComponent(typeof(SecretManager)) as SecretManager;
				}
			}
			return SecretManager.s_Instance;
		}}
	void OnApplicationQuit(){
		SecretManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	public string GetPostHeader_VKEY(string strJson, string strTicks)
	{
		return Convert.ToHexString(GetHmac(strTicks + strJson)).ToLowerInvariant();
	}

	public byte[] GetPostBody(string strJson, long lTicks)
	{
		byte[] plain = Encoding.UTF8.GetBytes(strJson);
		using (Aes aes = CreateAes(lTicks.ToString(CultureInfo.InvariantCulture)))
		using (ICryptoTransform encryptor = aes.CreateEncryptor())
		{
			return encryptor.TransformFinalBlock(plain, 0, plain.Length);
		}
	}

	/// <summary>
	/// The reply's JSON text, or null when the reply fails its check.
	/// </summary>
	public string GetResponseJsonBody(Dictionary<string, string> dicHeaders, string strBody)
	{
		string strTicks;
		string strVKey;
		if (dicHeaders == null || strBody == null
		|| !dicHeaders.TryGetValue("WZTIME", out strTicks) || !dicHeaders.TryGetValue("VKEY", out strVKey))
			return null;

		string strJson;
		try
		{
			byte[] cipher = Convert.FromBase64String(strBody);
			using (Aes aes = CreateAes(strTicks))
			using (ICryptoTransform decryptor = aes.CreateDecryptor())
			{
				strJson = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
			}
		}
		catch (FormatException)
		{
			return null;
		}
		catch (CryptographicException)
		{
			return null;
		}

		byte[] expected = Encoding.ASCII.GetBytes(GetPostHeader_VKEY(strJson, strTicks));
		byte[] received = Encoding.ASCII.GetBytes(strVKey.ToLowerInvariant());
		if (!CryptographicOperations.FixedTimeEquals(expected, received))
			return null;
		return strJson;
	}

	byte[] GetHmac(string strMessage)
	{
		using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(SettingManager.instance.m_strSecretKey)))
		{
			return hmac.ComputeHash(Encoding.UTF8.GetBytes(strMessage));
		}
	}

	Aes CreateAes(string strTicks)
	{
		Aes aes = Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = GetHmac("key:" + strTicks);
		byte[] iv = new byte[16];
		Array.Copy(GetHmac("iv:" + strTicks), iv, iv.Length);
		aes.IV = iv;
		return aes;
	}
}
