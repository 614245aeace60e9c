using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace PelbeLor.Library
{
	/// <summary>
	/// Turns a [Serializable] object into bytes and back with the binary formatter.
	/// </summary>
	public class BinaryUtil<T>
	{
#pragma warning disable SYSLIB0011
		public static byte[] Serialize(T value)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, value);
				return stream.ToArray();
			}
		}

		public static T Deserialize(byte[] bytes)
		{
			using (MemoryStream stream = new MemoryStream(bytes))
			{
				return (T)new BinaryFormatter().Deserialize(stream);
			}
		}
#pragma warning restore SYSLIB0011
	}
}
