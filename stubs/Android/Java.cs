// Stand-in for the Java side of Xamarin.Android (Java.Lang.Object and the Java namespaces the app imports).
using System;

namespace Java.Lang
{
	public class Object
	{
		public Object() { }
		/// <summary>
		/// The handle and ownership are ignored; no Java peer is made.
		/// </summary>
		public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }

		public static implicit operator Object(bool value) => new Boxed(value);
	}

	// A .NET value seen as a Java object (Tag = false, adapter items)
	sealed class Boxed : Object
	{
		internal readonly object Value;
		internal Boxed(object value) { Value = value; }
		public override string ToString() => Value?.ToString();
		public override bool Equals(object o) => Equals(Value, o is Boxed b ? b.Value : o);
		public override int GetHashCode() => Value?.GetHashCode() ?? 0;
	}

	public interface ICharSequence
	{
	}

	public class RuntimeException : System.Exception
	{
		public RuntimeException(string message) : base(message) { }
	}
}

namespace Java.IO { static class NamespaceMarker { } }
namespace Java.Util { static class NamespaceMarker { } }
namespace Java.Security { static class NamespaceMarker { } }
namespace Java.Interop { static class NamespaceMarker { } }
namespace Org.Xml.Sax { static class NamespaceMarker { } }
