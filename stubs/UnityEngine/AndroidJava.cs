// Stand-in for Unity's AndroidJavaClass and AndroidJavaObject (no Android device here): Intent, Uri and the activity, enough for the share intents; a started intent is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private static readonly Dictionary<string, string> constants = new Dictionary<string, string> {
			{ "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
			{ "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
			{ "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
			{ "android.content.Intent.EXTRA_STREAM", "android.intent.extra.STREAM" }
		};

		private readonly string className;
		private string text;
		private readonly List<string> fields = new List<string> ();

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
			if (args.Length > 0) {
				fields.Add ("action=" + Text (args [0]));
			}
		}

		private static string Text (object value)
		{
			return value is AndroidJavaObject o ? o.text : Convert.ToString (value);
		}

		private static string Short (string name)
		{
			return name.Substring (name.LastIndexOf ('.') + 1).ToLowerInvariant ();
		}

		public T GetStatic<T> (string field)
		{
			AndroidJavaObject result;
			string value;
			if (constants.TryGetValue (className + "." + field, out value)) {
				result = new AndroidJavaObject ("java.lang.String");
				result.text = value;
			} else if (className == "com.unity3d.player.UnityPlayer" && field == "currentActivity") {
				result = new AndroidJavaObject ("android.app.Activity");
			} else {
				// Only the four Intent constants in the table and UnityPlayer.currentActivity are
				// known; any other static field throws InvalidOperationException, whereas Unity
				// reads it through JNI.
				throw new InvalidOperationException ("no static field " + className + "." + field);
			}
			return typeof (T) == typeof (string) ? (T)(object)result.text : (T)(object)result;
		}

		public T CallStatic<T> (string method, params object[] args)
		{
			AndroidJavaObject result;
			if (className == "android.content.Intent" && method == "createChooser") {
				result = new AndroidJavaObject ("android.content.Intent");
				result.fields.Add ("chooser=" + Text (args [1]));
				result.fields.AddRange (((AndroidJavaObject)args [0]).fields);
			} else if (className == "android.net.Uri" && method == "parse") {
				result = new AndroidJavaObject ("android.net.Uri");
				result.text = Text (args [0]);
			} else {
				throw new InvalidOperationException ("no static method " + className + "." + method);
			}
			return (T)(object)result;
		}

		public T Call<T> (string method, params object[] args)
		{
			switch (method) {
			case "setType":
				fields.Add ("type=" + Text (args [0]));
				break;
			case "setAction":
				fields.Add ("action=" + Text (args [0]));
				break;
			case "putExtra":
				fields.Add (Short (Text (args [0])) + "=" + Text (args [1]));
				break;
			default:
				throw new InvalidOperationException ("no method " + className + "." + method);
			}
			return (T)(object)this;
		}

		public void Call (string method, params object[] args)
		{
			if (className != "android.app.Activity" || method != "startActivity") {
				throw new InvalidOperationException ("no method " + className + "." + method);
			}
			// Starting the intent only prints its collected fields; no app or chooser opens.
			Engine.Print ("intent", string.Join ("; ", ((AndroidJavaObject)args [0]).fields));
		}

		/// <summary>
		/// Releases nothing, while Unity's AndroidJavaObject frees its Java reference on Dispose.
		/// </summary>
		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}
	}
}
