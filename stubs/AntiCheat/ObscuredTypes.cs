// Stand-in for the anti-cheat library's obscured value types: each holds its plain value, with
// the conversions and text forms the scripts use. No obfuscation.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		int value;
		public ObscuredInt(int value) { this.value = value; }
		public static implicit operator ObscuredInt(int v) { return new ObscuredInt(v); }
		public static implicit operator int(ObscuredInt v) { return v.value; }
		public static ObscuredInt operator ++(ObscuredInt v) { return v.value + 1; }
		public static ObscuredInt operator --(ObscuredInt v) { return v.value - 1; }
		public int GetDecrypted() { return value; }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	public struct ObscuredLong
	{
		long value;
		public ObscuredLong(long value) { this.value = value; }
		public static implicit operator ObscuredLong(long v) { return new ObscuredLong(v); }
		public static implicit operator long(ObscuredLong v) { return v.value; }
		public long GetDecrypted() { return value; }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	public struct ObscuredFloat
	{
		float value;
		public ObscuredFloat(float value) { this.value = value; }
		public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat(v); }
		public static implicit operator float(ObscuredFloat v) { return v.value; }
		public float GetDecrypted() { return value; }
		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredBool
	{
		bool value;
		public ObscuredBool(bool value) { this.value = value; }
		public static implicit operator ObscuredBool(bool v) { return new ObscuredBool(v); }
		public static implicit operator bool(ObscuredBool v) { return v.value; }
		public bool GetDecrypted() { return value; }
		public override string ToString() { return value.ToString(); }
	}
}
