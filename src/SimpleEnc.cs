/// <summary>
/// Keeps an int in memory in a form that differs from its value: XOR with a key, then rotated.
/// </summary>
public class SimpleEnc {
	const uint Key = 0x5A3C96E1;

	public static int encInt(int value) {
		uint bits = (uint)value ^ Key;
		return (int)((bits << 7) | (bits >> 25));
	}

	public static int decInt(int value) {
		uint bits = (uint)value;
		return (int)(((bits >> 7) | (bits << 25)) ^ Key);
	}
}
