using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Records a session to a file, frame by frame, and plays it back. A record is the frame number,
/// its kind and its values: UI operations, the camera, clicks on the world map and in the city, and
/// network data. On playback TryRead hands the current frame's records, one by one through their
/// Read method, to the Lua functions RecUtil.OnOpData, OnCamera, OnClickWorld, OnClickCity and
/// OnNetData, which the game's Lua defines on the RecUtil table.
/// </summary>
public class RecUtil
{
	enum Kind : byte { OpInt, OpFloat, Camera, ClickWorld, ClickCity, Net }

	private static RecUtil _instance;
	private BinaryWriter _Writer;
	private BinaryReader _Reader;
	private int _Frame;

	public int frame
	{
		get { return _Frame; }
	}

	public static RecUtil GetInstance()
	{
		if (_instance == null)
		{
			_instance = new RecUtil();
		}
		return _instance;
	}

	/// <summary>
	/// True while a recording is being written.
	/// </summary>
	public bool IsRec()
	{
		return _Writer != null;
	}

	public bool Create(string name)
	{
		return Create(name, false);
	}

	/// <summary>
	/// Starts recording to the file name under persistentDataPath, or with read set plays that
	/// recording back; false when there is nothing to play. Either starts at frame 0.
	/// </summary>
	public bool Create(string name, bool read)
	{
		Close();
		string path = Path.Combine(Application.persistentDataPath, name);
		if (read && !File.Exists(path))
		{
			return false;
		}
		_Frame = 0;
		if (read)
		{
			_Reader = new BinaryReader(File.OpenRead(path));
		}
		else
		{
			_Writer = new BinaryWriter(File.Create(path));
		}
		return true;
	}

	public void Close()
	{
		if (_Writer != null)
		{
			_Writer.Dispose();
		}
		if (_Reader != null)
		{
			_Reader.Dispose();
		}
		_Writer = null;
		_Reader = null;
	}

	/// <summary>
	/// The recording file is flushed at the end of each frame.
	/// </summary>
	public void FrameUpdate()
	{
		if (_Writer != null)
		{
			_Writer.Flush();
		}
		_Frame++;
	}

	BinaryWriter Begin(Kind kind)
	{
		_Writer.Write(_Frame);
		_Writer.Write((byte)kind);
		return _Writer;
	}

	public void WriteOpData(string name, int type, int id, float value)
	{
		BinaryWriter w = Begin(Kind.OpFloat);
		w.Write(name);
		w.Write(type);
		w.Write(id);
		w.Write(value);
	}

	public void WriteOpData(string name, int type, int id, int value)
	{
		BinaryWriter w = Begin(Kind.OpInt);
		w.Write(name);
		w.Write(type);
		w.Write(id);
		w.Write(value);
	}

	/// <summary>
	/// A boxed integer is kept as an int, any other number as a float.
	/// </summary>
	public void WriteOpData(string name, int type, int id, object value)
	{
		if (value is int || value is long)
		{
			WriteOpData(name, type, id, Convert.ToInt32(value));
		}
		else
		{
			WriteOpData(name, type, id, Convert.ToSingle(value));
		}
	}

	public void WriteCamera(float x, float y, float size)
	{
		BinaryWriter w = Begin(Kind.Camera);
		w.Write(x);
		w.Write(y);
		w.Write(size);
	}

	public void WriteClickWorld(int id, float x, float y)
	{
		BinaryWriter w = Begin(Kind.ClickWorld);
		w.Write(id);
		w.Write(x);
		w.Write(y);
	}

	public void WriteClickCity(string name)
	{
		Begin(Kind.ClickCity).Write(name);
	}

	public void WriteNetData(int cmd, ByteBuffer buffer)
	{
		byte[] data = buffer.ToBytes();
		BinaryWriter w = Begin(Kind.Net);
		w.Write(cmd);
		w.Write(data.Length);
		w.Write(data);
	}

	/// <summary>
	/// Plays back every record up to the current frame; a later one waits for its frame.
	/// </summary>
	public void TryRead()
	{
		Stream s = _Reader.BaseStream;
		while (s.Position < s.Length)
		{
			if (_Reader.ReadInt32() > _Frame)
			{
				s.Position -= 4;
				return;
			}
			switch ((Kind)_Reader.ReadByte())
			{
				case Kind.OpInt: ReadOpData_int(); break;
				case Kind.OpFloat: ReadOpData_float(); break;
				case Kind.Camera: ReadCamera(); break;
				case Kind.ClickWorld: ReadClickWorld(); break;
				case Kind.ClickCity: ReadClickCity(); break;
				case Kind.Net: ReadNetData(_Reader.ReadInt32()); break;
			}
		}
	}

	// Each reader takes the values of one record, past its frame and kind.
	public void ReadOpData_int()
	{
		LuaFun.Call("RecUtil.OnOpData", _Reader.ReadString(), _Reader.ReadInt32(), _Reader.ReadInt32(), _Reader.ReadInt32());
	}

	public void ReadOpData_float()
	{
		LuaFun.Call("RecUtil.OnOpData", _Reader.ReadString(), _Reader.ReadInt32(), _Reader.ReadInt32(), _Reader.ReadSingle());
	}

	public void ReadCamera()
	{
		LuaFun.Call("RecUtil.OnCamera", _Reader.ReadSingle(), _Reader.ReadSingle(), _Reader.ReadSingle());
	}

	public void ReadClickWorld()
	{
		LuaFun.Call("RecUtil.OnClickWorld", _Reader.ReadInt32(), _Reader.ReadSingle(), _Reader.ReadSingle());
	}

	public void ReadClickCity()
	{
		LuaFun.Call("RecUtil.OnClickCity", _Reader.ReadString());
	}

	/// <summary>
	/// cmd is the message's command, read ahead of its bytes.
	/// </summary>
	public void ReadNetData(int cmd)
	{
		LuaFun.Call("RecUtil.OnNetData", cmd, new ByteBuffer(_Reader.ReadBytes(_Reader.ReadInt32())));
	}
}
