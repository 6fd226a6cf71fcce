/*
 * Defines empty marker attributes and small data holders: a byte buffer built from unmanaged
 * memory or from an existing array, a state-and-reference pair, a packet record, and a delegate
 * descriptor whose name is derived from the type string.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// 标注 在Lua中不可见
/// </summary>
public class NoToLuaAttribute : System.Attribute
{
	public NoToLuaAttribute() { }
}

public class OnlyGCAttribute : System.Attribute
{
	public OnlyGCAttribute() { }
}

/// <summary>
/// 标注 该方法需要自定义
/// </summary>
public class UseDefinedAttribute : System.Attribute
{
	public UseDefinedAttribute() { }
}

/// <summary>
/// lua和C#之间传byte[]数组，因为数组不能嵌套，故把LuaByteBuffer当做byte[]传递，需要在该类中加方法，针对byte[]操作
/// 使用byte[]传值在数据量很大时会出问题，因为lua传过来的byte[]需要缓存在lua的虚拟栈上，导致lua的栈撑不住而报错
/// </summary>
public class LuaStringBuffer
{
	public byte[] buffer;

	public LuaStringBuffer(IntPtr source, int len)
	{
		buffer = new byte[len];
		// Copies len bytes out of source, so buffer stays valid after the unmanaged memory is
		// released; a negative len throws when the array is allocated.
		Marshal.Copy(source, buffer, 0, len);
	}

	public LuaStringBuffer(byte[] buf)
	{
		// Keeps the caller's array itself, so later writes to it show through buffer.
		buffer = buf;
	}
}

/// <summary>
/// 操作引用对象
/// </summary>
public class LuaRef
{
	public IntPtr L;
	public int reference;

	public LuaRef(IntPtr L, int reference)
	{
		this.L = L;
		this.reference = reference;
	}
}

public class MsgPacket
{
	public ushort id;
	public int seq;
	public ushort errno;
	public LuaStringBuffer data;
}

public class DelegateType
{
	public string name;
	public Type type;
	public string strType = string.Empty;

	public DelegateType(Type t)
	{
		type = t;
		strType = ToLuaExport.GetTypeStr(t);

		if (t.IsGenericType)
		{
			name = ToLuaExport.GetGenericLibName(t);
		}
		else
		{
			name = ToLuaExport.GetTypeStr(t);
			// Dots become underscores, so a type string "A.B" yields the name "A_B"; generic types
			// take GetGenericLibName instead.
			name = name.Replace(".", "_");
		}
	}

	public DelegateType SetName(string str)
	{
		name = str;
		return this;
	}
}
