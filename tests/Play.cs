using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes with its commands, on an engine reset for it.
public abstract class Play : IDisposable
{
	protected Play()
	{
		Engine.Reset();
		Engine.Out = TextWriter.Null;
		Scenes.Register();
	}

	// A script printing an exception fails the test, as it would show in Unity's console.
	public void Dispose()
	{
		Assert.DoesNotContain(Engine.Output, line => line.Contains("Exception"));
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line);
	}

	protected static GUIItem Drawn(string text)
	{
		return Engine.Drawn.Find(i => i.text == text);
	}

	protected static void Tap(GUIItem item)
	{
		Run(FormattableString.Invariant($"tap {item.rect.x + item.rect.width / 2} {item.rect.y + item.rect.height / 2}"));
	}

	// Taps what the next frame draws under this text.
	protected static void Tap(string text)
	{
		Run("frames 1");
		Tap(Drawn(text));
	}

	protected static T Find<T>(string tag) where T : Component
	{
		return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
	}

	protected static IEnumerable<string> Since(int mark) { return Engine.Output.Skip(mark).ToList(); }

	protected static void ToGarage()
	{
		Engine.Open(0);
		Run("frames 1");
		Tap("Play");
		Run("frames 4");
		Assert.Equal("garage", Application.loadedLevelName);
	}

	// From the garage's level carousel, after the given steps.
	protected static void ToRace(params string[] steps)
	{
		ToGarage();
		Tap("Play");
		foreach (string step in steps) Tap(step);
		Tap("Play");
		Run("frames 4");
		Assert.StartsWith("level", Application.loadedLevelName);
	}

	// Makes objects the way a scene places them: fields set before Awake.
	protected static void Place(Action build)
	{
		Engine.Register(30, "placed", build);
		Engine.Open(30);
	}
}
