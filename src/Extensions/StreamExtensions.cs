using System;
using System.Buffers;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Clarity.Framework.Extensions;



/// <summary>
/// 封装了与Stream相关的操作
/// </summary>
// ReSharper disable InconsistentNaming
public static class StreamExtensions
// ReSharper restore InconsistentNaming
{
	/// <summary>
	/// 读取下一个字节
	/// </summary>
	/// <returns>返回下一个字节的值，读到最后返回-1，出错返回0</returns>
	public static int Read(this Stream ms)
	{
		int read;
		try
		{
			// ReadByte gives -1 at end of stream. Any exception is swallowed and reported as 0,
			// the same value as a real zero byte.
			read = ms.ReadByte();
		}
		catch
		{
			read = 0;
		}
		return read;
	}

	/// <summary>
	/// 按照Little-Endian读取下一个16位整数
	/// </summary>
	/// <returns>读取到的值</returns>
	public static int ReadShort(this Stream ms) => ms.Read() | (ms.Read() << 8) ;

	/// <summary>
	/// 从当前流中读取所有字节并转换为字符串，基于UTF8。
	/// </summary>
	/// <param name="ms">要读取的内存流实例。</param>
	/// <returns>包含流内容的字符串。</returns>
	public static string ReadToEnd(this MemoryStream ms)
		=> ReadToEnd(ms, Encoding.UTF8);

	/// <summary>
	/// 从当前流中读取所有字节并转换为字符串，基于指定的编码方式。
	/// </summary>
	/// <param name="ms">要读取的内存流实例。</param>
	/// <param name="encoding">转换字节到字符串的编码方式。</param>
	/// <returns>包含流内容的字符串。</returns>
	public static string ReadToEnd(this MemoryStream ms, Encoding encoding)
	{
		try
		{
			// The seek matters for the StreamReader fallback, which reads from the current
			// position.
			ms.Seek(0, SeekOrigin.Begin);
			// GetBuffer can be longer than the data, so only Length bytes are decoded, always from
			// index 0 whatever Position is.
			return encoding.GetString(ms.GetBuffer(), 0, (int)ms.Length);
		}
		catch (UnauthorizedAccessException) // 若内存流不支持GetBuffer()方法则抛出此异常
		{
			// leaveOpen is true, so the caller's stream is not disposed. BOM detection may
			// override the given encoding.
			using (var reader = new StreamReader(ms, encoding, true, 8192, true))
			{
				return reader.ReadToEnd();
			}
		}
	}

	/// <summary>
	/// 从当前流中读取所有字节并转换为字符串，基于UTF8。
	/// </summary>
	/// <param name="stream">要读取的流实例。</param>
	/// <returns>包含流内容的字符串。</returns>
	public static string ReadToEnd(this Stream stream)
		=> ReadToEnd(stream, Encoding.UTF8);

	/// <summary>
	/// 从当前流中读取所有字节并转换为字符串，基于指定的编码方式。
	/// </summary>
	/// <param name="stream">要读取的流实例。</param>
	/// <param name="encoding">转换字节到字符串的编码方式。</param>
	/// <returns>包含流内容的字符串。</returns>
	public static string ReadToEnd(this Stream stream, Encoding encoding)
	{
		try
		{
			var memoryStream = stream as MemoryStream;
			if (memoryStream != null)
				return ReadToEnd(memoryStream, encoding);

			// A non-seekable stream is read from its current position. The stream is left at its
			// end.
			if (stream.CanSeek)
				stream.Position = 0;

			using (var reader = new StreamReader(stream, encoding, true, 8192, true))
			{
				return reader.ReadToEnd();
			}
		}
		catch
		{
			// Every failure, including a null stream, yields an empty string.
			return "";
		}
	}

	/// <summary>
	/// 将流转换为byte[]数据。
	/// </summary>
	/// <param name="stream">源流。</param>
	/// <returns>由流转换而来的byte[]。</returns>
	public static byte[] ReadAllBytes(this Stream stream)
		=> ReadAllBytesAsync(stream).Result;

	/// <summary>
	/// 将流转换为byte[]数据。
	/// </summary>
	/// <param name="stream">源流。</param>
	/// <param name="cancellationToken">取消令牌。</param>
	/// <returns>由流转换而来的byte[]。</returns>
	public static async Task<byte[]> ReadAllBytesAsync(this Stream stream, CancellationToken? cancellationToken = null)
	{
		// The whole content is returned regardless of Position, and Position is left untouched.
		if (stream is MemoryStream memoryStream)
		{
			return memoryStream.ToArray();
		}

		// A seekable stream is read from its start and its original position is restored only
		// after a complete read; any other stream is read from where it is to its end.
		var position = stream.CanSeek ? stream.Position : 0;
		if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
		var useCancellationToken = cancellationToken ?? CancellationToken.None;
		using (var streamWriter = new MemoryStream())
		{
			var size = 81920;
			var data = new byte[size];
			while (true)
			{
				size = await stream.ReadAsync(data, 0, data.Length, useCancellationToken).ConfigureAwait(false);
				if (size > 0)
				{
					await streamWriter.WriteAsync(data, 0, size, useCancellationToken).ConfigureAwait(false);
					continue;
				}

				break;
			}
			if (stream.CanSeek) stream.Position = position; // 读取后恢复原位置
			return streamWriter.ToArray();
		}
	}

	/// <summary>
	/// 在Stream中按顺序写入字符串中每个字元的UniCode码值的低字节。支持链式操作。
	/// </summary>	
	/// <param name="stream">要写入的流。</param>
	/// <param name="s">要写入的字符串。</param>
	/// <returns>原对象，便于链式调用。</returns>
	public static Stream WriteString(this Stream stream, string s)
	{
		var tmp = s.ToCharArray();
		for (var i = 0; i < tmp.Length; i++)
			stream.WriteByte((byte)tmp[i]);
		return stream;
	}

	/// <summary>
	/// 在Stream中按照Little-Endian写入一个给定的整数值。
	/// </summary>
	/// <returns>原对象， 便于链式调用。</returns>
	/// <param name="stream">要写入的流。</param>
	/// <param name="value">要写入的值。</param>
	public static Stream WriteShort(this Stream stream, int value)
	{
		// Masking keeps Convert.ToByte in range. Bits above 16 are dropped: 0x12345 writes 0x45
		// then 0x23, and -1 writes 0xFF 0xFF.
		stream.WriteByte(Convert.ToByte(value & 0xFF));
		stream.WriteByte(Convert.ToByte((value >> 8) & 0xFF));
		return stream;
	}

	/// <summary>
	/// 写入单一字节
	/// </summary>
	public static Stream WriteOneByte(this Stream stream, byte value)
	{
		stream.WriteByte(value);
		return stream;
	}

	/// <summary>
	/// 写入单一整数的低字节
	/// </summary>
	public static Stream WriteInt(this Stream stream, int value)
	{
		// Only the low byte is written, so 300 becomes 44.
		stream.WriteByte((byte)value);
		return stream;
	}


    /// <summary>
    /// 写入字节数组。
    /// </summary>
    /// <param name="stream">要写入流。</param>
    /// <param name="data">数据。</param>
    /// <param name="cancellationToken">取消令牌。</param>
    public static Task WriteAsync(this Stream stream, byte[] data, CancellationToken cancellationToken = default)
        => stream.WriteAsync(data, 0, data.Length, cancellationToken);
    /// <summary>
    /// 写入字节数组。
    /// </summary>
    /// <param name="stream">要写入流。</param>
    /// <param name="data">数据。</param>
    public static Stream WriteBytes(this Stream stream, byte[] data)
	{
		stream.Write(data, 0, data.Length);
		return stream;
	}

	/// <summary>
	/// 计算指定流的MD5散列。
	/// </summary>
	/// <param name="file">目标流。</param>
	/// <returns>流的MD5散列。</returns>
	public static string GetMD5Hash(this Stream file)
	{
		try
		{
			var sb = new StringBuilder();
			using (var md5 = MD5.Create())
			{
				// The hash covers the current position to the end. "x2" pads each byte to two
				// lowercase digits (0x0A gives "0a"), making 32 characters.
				var data = md5.ComputeHash(file);
				foreach (var t in data)
					sb.Append(t.ToString("x2"));
				return sb.ToString();
			}
		}
		catch
		{
			return "";
		}
	}


	/// <summary>
	/// 判断指定的流是否是WebP格式的图片。
	/// </summary>
	/// <param name="stream">流。</param>
	/// <returns>若该流是WebP格式的图片则为true，否则为false。</returns>
	public static bool IsWebPImage(this Stream stream)
	{
		// The four-byte RIFF tag is compared, and then the WEBP form type at offset 8 that sets
		// WebP apart from other RIFF files such as WAV or AVI. maxLength sizes the read to the
		// longest tag.
		byte[][] handlers = { Encoding.ASCII.GetBytes("RIFF") };
		var maxLength = handlers.Max(h => h.Length);

		// The stream must be seekable. It is rewound before and after, so the caller sees position
		// 0.
		stream.Position = 0;
		Span<byte> buffer = stackalloc byte[64];
		var length = Read(stream, buffer[..Math.Max(maxLength, 12)]);
		stream.Position = 0;

		foreach (var h in handlers)
			if (h.AsSpan().SequenceEqual(buffer[..h.Length]) && length >= 12 && buffer[8..12].SequenceEqual("WEBP"u8))
				return true;

		return false;
	}


	public static int Read(Stream stream, Span<byte> buffer)
	{
		var rented = ArrayPool<byte>.Shared.Rent(buffer.Length);
		try
		{
			// The rented array can be longer than buffer, so the request size comes from buffer.
			// One Read may return fewer bytes.
			var result = stream.Read(rented, 0, buffer.Length);
			// The unsigned compare also rejects a negative count.
			if ((uint)result > (uint)buffer.Length) throw new IOException("Stream was too long.");

			new Span<byte>(rented, 0, result).CopyTo(buffer);
			return result;
		}
		finally
		{
			ArrayPool<byte>.Shared.Return(rented);
		}
	}

	public static void Write(Stream stream, ReadOnlySpan<byte> buffer)
	{
		var rented = ArrayPool<byte>.Shared.Rent(buffer.Length);
		try
		{
			buffer.CopyTo(rented);
			// Exactly buffer.Length bytes are written, never the rented array's extra tail.
			stream.Write(rented, 0, buffer.Length);
		}
		finally
		{
			ArrayPool<byte>.Shared.Return(rented);
		}
	}
}
