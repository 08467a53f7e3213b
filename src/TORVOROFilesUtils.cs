using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

/// <summary>
/// Save files: TORVOROConst.gameSavePath + folder + name + ".save". Folders are given with a
/// trailing "/" ("saves/", "data/"), the root folder is "". Objects are stored as JSON of their
/// public fields, as Unity serializes them (properties and [NonSerialized] fields are left out).
/// </summary>
public static class TORVOROFilesUtils
{
	private static readonly JsonSerializerOptions saveOptions = new JsonSerializerOptions {
		IncludeFields = true,
		TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { onlySerializedFields } }
	};

	public static void Save<T>(T obj, string name, string folder) {
		createFolder(TORVOROConst.gameSavePath + folder);
		File.WriteAllBytes(pathFor(name, folder), JsonSerializer.SerializeToUtf8Bytes(obj, saveOptions));
	}

	/// <summary>
	/// The object saved under name (in the root folder, or in folder), or null when there is none. Zero bytes
	/// after it (a block padded to a fixed size, as the cloud save holds it) are ignored.
	/// </summary>
	public static T Load<T>(string name) {
		return Load<T>(name, TORVOROUtils.emptyString);
	}

	public static T Load<T>(string name, string folder) {
		byte[] bytes = LoadFastBinary(name, folder);
		if(bytes == null) {
			return default(T);
		}
		int length = bytes.Length;
		while(length > 0 && bytes[length - 1] == 0) {
			length--;
		}
		if(length == 0) {
			return default(T);
		}
		return JsonSerializer.Deserialize<T>(new ReadOnlySpan<byte>(bytes, 0, length), saveOptions);
	}

	/// <summary>An empty file (a cloud save that held no run) is no save.</summary>
	public static bool ExistSave(string name, string folder) {
		string path = pathFor(name, folder);
		return File.Exists(path) && new FileInfo(path).Length > 0;
	}

	/// <summary>The file's bytes, or null when it is missing or empty.</summary>
	public static byte[] LoadFastBinary(string name, string folder) {
		string path = pathFor(name, folder);
		if(!File.Exists(path)) {
			return null;
		}
		byte[] bytes = File.ReadAllBytes(path);
		return bytes.Length == 0 ? null : bytes;
	}

	public static void SaveFastBinary(byte[] bytes, string name, string folder) {
		createFolder(TORVOROConst.gameSavePath + folder);
		File.WriteAllBytes(pathFor(name, folder), bytes);
	}

	public static void DeleteSave(string name, string folder) {
		string path = pathFor(name, folder);
		if(File.Exists(path)) {
			File.Delete(path);
		}
	}

	public static void createFolder(string fullPath) {
		Directory.CreateDirectory(fullPath);
	}

	/// <summary>Appends a line to the game's log file, with the time when withTime is set.</summary>
	public static void attachToLog(string line, bool withTime) {
		createFolder(TORVOROConst.gameSavePath);
		string text = withTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + line : line;
		File.AppendAllText(TORVOROConst.gameSavePath + "log.txt", text + Environment.NewLine);
	}

	private static string pathFor(string name, string folder) {
		return TORVOROConst.gameSavePath + folder + name + ".save";
	}

	/// <summary>
	/// Keeps the public fields only, and lets objects without a parameterless constructor load
	/// (their fields are all set from the file).
	/// </summary>
	private static void onlySerializedFields(JsonTypeInfo info) {
		if(info.Kind != JsonTypeInfoKind.Object) {
			return;
		}
		for(int i = info.Properties.Count - 1; i >= 0; i--) {
			FieldInfo field = info.Properties[i].AttributeProvider as FieldInfo;
			if(field == null || field.IsDefined(typeof(NonSerializedAttribute))) {
				info.Properties.RemoveAt(i);
			}
		}
		if(!info.Type.IsAbstract && info.Type.GetConstructor(Type.EmptyTypes) == null) {
			Type type = info.Type;
			info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(type);
		}
	}
}
