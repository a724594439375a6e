// The Player: the engine's part of the game. It loads the menu, builds the levels the game asks for, steps the frames
// and takes typed commands: key KEY [FRAMES], click TEXT, type TEXT, mouse DX DY [FRAMES], slide N VALUE, frames N, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// The last GUI listing printed; PrintGui compares each new listing with it, so an unchanged
	/// GUI prints nothing.
	/// </summary>
	static string shown = "";

	/// <summary>
	/// Registers the level builder before loading level 1, so the load can build the menu, then
	/// runs one frame. It reads commands until input ends or quit is requested, skipping blank
	/// lines and lines starting with #.
	/// </summary>
	static int Main(string[] args)
	{
		Engine.Log += line => Console.WriteLine(line);
		Levels.Register();
		Engine.LoadLevelNow(1);
		Frames(1);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (!Command(line)) Console.WriteLine("unknown command: " + line);
		}
		Console.WriteLine("quit");
		return 0;
	}

	/// <summary>
	/// The first word, in any case, picks the command and the rest is its argument; false means
	/// only an unknown command, while bad numbers or key names throw from the parse calls.
	/// </summary>
	public static bool Command(string line)
	{
		var parts = line.Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0].ToLowerInvariant())
		{
			case "key":
				var words = arg.Split(' ');
				// Holds the key for the given frames, default 1, then releases it and runs one
				// more frame so the release is seen: "key W 30" runs 31 frames.
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[0], true);
				Input.SetKey(key, true);
				Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
				Input.SetKey(key, false);
				Frames(1);
				return true;
			case "click":
				if (!GUIDriver.Click(arg)) { Console.WriteLine("no control: " + arg); return true; }
				Frames(1);
				return true;
			case "type":
				GUIDriver.Type(arg);
				Frames(1);
				return true;
			case "mouse":
				var move = arg.Split(' ');
				var step = new Vector3(Number(move[0]), Number(move[1]), 0f);
				int count = move.Length > 2 ? int.Parse(move[2]) : 1;
				for (int i = 0; i < count; i++)
				{
					// Spreads the move evenly: "mouse 100 0 4" moves 25 pixels a frame over 4
					// frames.
					Input.SetMousePosition(Input.mousePosition + step / count);
					Frames(1);
				}
				return true;
			case "slide":
				var slide = arg.Split(' ');
				// Picks the nth control, counting from 1, whose kind ends in Slider in the last
				// GUI pass; with too few sliders or n below 1, index stays -1.
				int nth = int.Parse(slide[0]), index = -1;
				for (int i = 0; i < GUIDriver.LastPass.Count && nth > 0; i++)
					if (GUIDriver.LastPass[i].Kind.EndsWith("Slider") && --nth == 0) index = i;
				if (!GUIDriver.Slide(index, Number(slide[1]))) { Console.WriteLine("no slider: " + slide[0]); return true; }
				Frames(1);
				return true;
			case "frames":
				Frames(int.Parse(arg));
				return true;
			case "quit":
				Engine.QuitRequested = true;
				return true;
		}
		return false;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public static void Frames(int n)
	{
		// Stops early once quit is requested, printing the GUI after each frame.
		for (int i = 0; i < n && !Engine.QuitRequested; i++)
		{
			Engine.Step();
			PrintGui();
		}
	}

	// What OnGUI drew, whenever it changes: one line a control.
	static void PrintGui()
	{
		// Drops only DrawTexture controls with no text; line breaks become " | " to keep one line
		// a control.
		var lines = GUIDriver.LastPass.Where(c => !string.IsNullOrEmpty(c.Text) || c.Kind != "DrawTexture").Select(c => "  " + c.Kind + ": " + c.Text.Replace("\n", " | "));
		var text = string.Join("\n", lines);
		if (text == shown) return;
		shown = text;
		Console.WriteLine("[gui, frame " + Time.frameCount + "]");
		if (text.Length > 0) Console.WriteLine(text);
	}
}
