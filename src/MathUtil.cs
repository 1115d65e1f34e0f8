/// <summary>
/// random(min, max) gives an int with both ends included.
/// </summary>
public class MathUtil {
	static System.Random generator = new System.Random();

	public static int random(int min, int max) {
		return generator.Next(min, max + 1);
	}
}

namespace MathType {
}

namespace DebugUtil {
}

namespace UpgradeType {
}
