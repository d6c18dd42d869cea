/*
 * Builds a machine-bound code by reading the serial number of disk index 0 through WMI, appending
 * caller text, and returning the uppercase hex MD5 of the UTF-8 bytes. An empty serial gives an
 * empty result instead of a hash.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;
using System.Security.Cryptography;

namespace GenSerialNum
{
	public class MyComputer
	{
		/// <summary>
		/// 获取硬盘序列
		/// </summary>
		public static string GetFirstHardDiskSerialNumber()
		{
			ManagementObjectSearcher SearcherObject = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE Index = 0");
			// Only the first match is used. If there is no disk at index 0, the loop is skipped
			// and an empty string comes back.
			foreach (ManagementObject ManagementObject_T in SearcherObject.Get())
			{
				string nRetStr = Convert.ToString(ManagementObject_T["SerialNumber"]);			
				return nRetStr.Trim();				
			}
			return string.Empty;
		}
		/// <summary>
		/// 字符串转MD5
		/// </summary>
		public static string StrToMd5(string content)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] byteOld = UTF8Encoding.UTF8.GetBytes(content);
                byte[] byteNew = md5.ComputeHash(byteOld);
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < byteNew.Length; i++)
				{
					// The "X2" format writes two uppercase hex digits per byte, so the 16-byte
					// hash becomes 32 characters.
					sb.Append(byteNew[i].ToString("X2"));
				}
				return sb.ToString();				
			}
		}
		/// <summary>
		/// 获取完整码
		/// </summary>
		/// <param name="additionContent">附加内容</param>		
		public static string GetFirstHardDiskNumberForMd5(string additionContent)
		{
			string nHardSerialNum = GetFirstHardDiskSerialNumber();
			// With no disk serial, the method returns empty rather than hashing only the added
			// text.
			if (nHardSerialNum == string.Empty) return string.Empty;
			nHardSerialNum = nHardSerialNum + additionContent;
			return StrToMd5(nHardSerialNum);
		}
	}
}
