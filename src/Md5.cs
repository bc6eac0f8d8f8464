/*
 * Hashes a string's UTF-8 bytes with MD5; Encode itself does not append key.
 */
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 支付回调签名：sign = Md5.Encode(参数 + key)
/// </summary>
public class Md5 {
	// 与支付服务器约定的签名密钥（发布时替换为渠道下发的密钥）
	public static string key = "YOUR_SIGN_KEY";

	public static string Encode(string str){
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));
		StringBuilder sb = new StringBuilder();
		// "x2" writes two lowercase hex digits per byte, so the 16 bytes give 32 characters.
		for (int i = 0; i < hash.Length; i++)
			sb.Append(hash[i].ToString("x2"));
		return sb.ToString();
	}
}
