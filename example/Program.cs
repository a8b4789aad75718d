using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scene, runs a frame, then reads commands, one a line, and runs a
/// frame after each, until the input ends or the app quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene.Load();
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// click NAME, key escape, set NAME VALUE or show NAME; a '/' in NAME walks down to a child.
	/// </summary>
	public static void Command(string line)
	{
		try
		{
			var words = line.Trim().Split(' ', 2);
			var name = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "click":
					var target = Touch(name);
					var eventData = new PointerEventData();
					target.GetComponent<IPointerDownHandler>()?.OnPointerDown(eventData);
					target.GetComponent<IPointerUpHandler>()?.OnPointerUp(eventData);
					target.GetComponent<Button>()?.OnPointerClick(eventData);
					break;
				case "key":
					Engine.Press(Enum.Parse<KeyCode>(name, true));
					break;
				case "set":
					var split = name.LastIndexOf(' ');
					Touch(name.Substring(0, split)).GetComponent<Slider>().value = float.Parse(name.Substring(split + 1), CultureInfo.InvariantCulture);
					break;
				case "show":
					Show(Find(name));
					break;
				default:
					Console.WriteLine("commands: click NAME, key escape, set NAME VALUE, show NAME");
					break;
			}
		}
		finally
		{
			Engine.Frame();
		}
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

	// Only what is on the screen can be touched.
	static GameObject Touch(string name)
	{
		var target = Find(name);
		return target.activeInHierarchy ? target : throw new InvalidOperationException(name + " is not active");
	}

	static void Show(GameObject target)
	{
		Console.WriteLine(target.name + (target.activeInHierarchy ? " active" : target.activeSelf ? " active, under an inactive parent" : " inactive"));
		foreach (var component in target.GetComponents<Component>())
		{
			var type = component.GetType();
			var values = type.GetFields().Select(f => (f.Name, value: f.GetValue(component)))
				.Concat(type.GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, value: p.GetValue(component))))
				.Where(v => v.Name != "name" && v.Name != "gameObject" && v.Name != "transform")
				.Where(v => v.value is ValueType || v.value is string || v.value is UnityEngine.Object);
			foreach (var (member, value) in values)
				Console.WriteLine("  " + type.Name + "." + member + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
		}
	}
}
