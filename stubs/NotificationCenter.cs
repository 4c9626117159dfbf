// Stand-in for the NotificationCenter script from the Unity wiki (not in this repo): posts a message, with its data, to the observers of that name in the current scene.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	public class Notification
	{
		public Component sender;
		public string name;
		public Hashtable data;
	}

	private static NotificationCenter defaultCenter;

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	static NotificationCenter ()
	{
		Engine.Resetting += () => defaultCenter = null;
	}

	public static NotificationCenter DefaultCenter
	{
		get {
			if (defaultCenter == null) {
				defaultCenter = new NotificationCenter();
			}
			return defaultCenter;
		}
	}

	public void AddObserver (Component observer, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list)) {
			list = new List<Component>();
			observers[name] = list;
		}
		if (!list.Contains(observer)) {
			list.Add(observer);
		}
	}

	public void PostNotification (Component sender, string name, Hashtable data)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list)) {
			return;
		}
		list.RemoveAll(observer => observer == null);
		Notification notification = new Notification { sender = sender, name = name, data = data };
		foreach (Component observer in list.ToArray()) {
			observer.SendMessage(name, notification);
		}
	}
}
