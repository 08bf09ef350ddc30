// Stand-in for the two runtime helpers of Unity's old script languages that MenuToMap calls:
// Boo's RuntimeServices.EqualityOperator and UnityScript's UnityBuiltins.parseInt.
namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		/// <summary>Equality of two values; a string against a string compares the text.</summary>
		public static bool EqualityOperator(object lhs, object rhs) {
			if (lhs is string a && rhs is string b) return a == b;
			return object.Equals(lhs, rhs);
		}
	}
}

namespace UnityScript.Lang {
	public static class UnityBuiltins {
		/// <summary>The whole part of the value, as an int.</summary>
		public static int parseInt(float value) { return (int)value; }
	}
}
