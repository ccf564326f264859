// Stand-in for the UnityScript and Boo runtimes (UnityScript.Lang, Boo.Lang, Boo.Lang.Runtime): only what the game's scripts use.
using System;
using System.Globalization;

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a)
		{
			return a.Length;
		}
	}
}

namespace Boo.Lang
{
	/// <summary>Only the namespace is imported by the scripts; this keeps it existing.</summary>
	internal static class Placeholder
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Converts the value to the type when it can, else gives it back unchanged.</summary>
		public static object Coerce(object value, Type toType)
		{
			if(value == null || toType == null || toType.IsInstanceOfType(value))
				return value;
			if(value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
			{
				try
				{
					return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
				}
				catch(Exception e) when(e is InvalidCastException || e is FormatException || e is OverflowException)
				{
				}
			}
			return value;
		}

		/// <summary>Equality as UnityScript's ==: numbers by value, else Equals (a GameObject never equals a string).</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if(ReferenceEquals(lhs, rhs))
				return true;
			if(lhs == null || rhs == null)
				return false;
			if(IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			return lhs.Equals(rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}

		static bool IsNumber(object o)
		{
			return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;
		}
	}
}
