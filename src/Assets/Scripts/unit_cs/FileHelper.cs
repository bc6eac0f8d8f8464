using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// 读取本地文件；路径可为 ResManager.ReadPath 的 "jar:file://...!/assets/..." 形式（"!" 前为安装包时读包内条目）；文件不存在时返回 null
/// </summary>
public class FileHelper {

	static string LocalPath(string path){
		if (path.StartsWith("jar:file://"))
			path = path.Substring("jar:file://".Length).Replace("!/", "/");
		return path;
	}

	public static byte[] ReadBytesFromFile(string path){
		int bang = path.IndexOf("!/");
		string package = path.StartsWith("jar:file://") && bang > 0 ? path.Substring("jar:file://".Length, bang - "jar:file://".Length) : null;
		if (package != null && File.Exists(package)){
			// 包内路径：从安装包（zip）里读取条目
			using (ZipArchive zip = ZipFile.OpenRead(package)){
				ZipArchiveEntry entry = zip.GetEntry(path.Substring(bang + 2));
				if (entry == null)
					return null;
				MemoryStream ms = new MemoryStream();
				using (Stream s = entry.Open())
					s.CopyTo(ms);
				return ms.ToArray();
			}
		}
		path = LocalPath(path);
		if (!File.Exists(path))
			return null;
		return File.ReadAllBytes(path);
	}

	/// 读取文本，从第 offset 个字节起
	public static string ReadBytesFromFile(string path, int offset){
		byte[] bytes = ReadBytesFromFile(path);
		if (bytes == null)
			return null;
		// The first offset bytes are skipped before decoding.
		return Encoding.UTF8.GetString(bytes, offset, bytes.Length - offset);
	}
}
