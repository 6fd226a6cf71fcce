/// <summary>
/// The bytes of one network message.
/// </summary>
public class ByteBuffer
{
	private byte[] _Bytes;

	public ByteBuffer(byte[] data)
	{
		_Bytes = data;
	}

	public byte[] ToBytes()
	{
		return _Bytes;
	}
}
