/*
 * Tests how touches are dispatched during stage play by adding GameObjects with touch components
 * and recording each callback in a shared list. touchObject creates the object, sets its force
 * flag and registers a named callback with a priority. Each test then presses or releases and
 * compares the recorded order and the game's stop state. The list is static and shared by all
 * tests, so each test clears it before the sequence it checks.
 */
using System.Collections.Generic;
using PelbeLor;
using UnityEngine;
using Xunit;

public class TouchTests
{
	/// <summary>
	/// Each entry is an object name followed by a touch phase, for example "High Began".
	/// </summary>
	static List<string> m_touched = new List<string>();

	static T touchObject<T>(string name, int priority, bool force) where T : TouchObjectBase
	{
		GameObject item = new GameObject(name);
		T touch = item.AddComponent<T>();
		touch.SetForce(force);
		// The callback is registered under the object's name, so that name must match the
		// GameObject created above.
		TouchUtility.SetCallback(name, (phase, pos) => m_touched.Add(name + " " + phase), priority);
		return touch;
	}

	[Fact]
	public void TouchesGoByPriorityAndStopAtTheFirstForcingTaker()
	{
		Player.Start();
		Player.Play(1);
		m_touched.Clear();
		touchObject<TouchAllObject>("Low", 1, false);
		touchObject<TouchAllObject>("High", 5, false);

		Player.Run("press");
		// Higher priority runs first, so High (5) comes before Low (1); neither forces, so both
		// receive the touch.
		Assert.Equal(new[] { "High Began", "Low Began" }, m_touched);
		Assert.True(GameManager.Instance.IsStop());

		m_touched.Clear();
		touchObject<TouchAllObject>("Top", 9, true);
		Player.Run("release");
		// Top (priority 9) forces, so the release stops at Top and neither High nor Low records
		// Ended.
		Assert.Equal(new[] { "Top Ended" }, m_touched);
		Assert.True(GameManager.Instance.IsStop());
	}

	[Fact]
	public void ACallbackMayRemoveOrAddTouchObjects()
	{
		Player.Start();
		Player.Play(1);
		touchObject<TouchAllObject>("Low", 1, false);
		TouchAllObject high = touchObject<TouchAllObject>("High", 5, false);
		high.SetCallbackFunction((phase, pos) =>
		{
			if (phase == TouchPhase.Began)
			{
				GameObject.Find("Low").SetActive(false);
				touchObject<TouchAllObject>("Added", 3, false);
			}
		});
		Player.Run("press");

		m_touched.Clear();
		Player.Run("release");
		// High's Began callback disabled Low and added Added (priority 3) during dispatch, so on
		// release only Added records anything.
		Assert.Equal(new[] { "Added Ended" }, m_touched);
		Assert.False(GameManager.Instance.IsStop());
	}

	[Fact]
	public void ColliderObjectTakesOnlyTouchesInsideItsCollider()
	{
		Player.Start();
		Player.Play(1);
		m_touched.Clear();
		TouchColliderObject button = touchObject<TouchColliderObject>("Button", 5, true);
		button.gameObject.AddComponent<BoxCollider2D>();
		Vector3 touchPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 3));
		// Two units above the screen point the touch uses, the collider misses, so press records
		// nothing; shifted 0.4 units sideways, that point falls inside the default 1×1 box, so
		// release is taken.
		button.transform.position = new Vector3(touchPoint.x, touchPoint.y + 2);

		Player.Run("press");
		Assert.Empty(m_touched);
		Assert.True(GameManager.Instance.IsStop());

		button.transform.position = new Vector3(touchPoint.x + 0.4f, touchPoint.y);
		Player.Run("release");
		Assert.Equal(new[] { "Button Ended" }, m_touched);
		Assert.True(GameManager.Instance.IsStop());
	}

	[Fact]
	public void SetDelayIgnoresInputForHalfASecond()
	{
		Player.Start();
		Player.Play(1);
		// After SetDelay the first press is ignored and the game keeps running; a press 0.5
		// seconds later stops it.
		TouchManager.Instance.SetDelay();

		Player.Run("press");
		Assert.False(GameManager.Instance.IsStop());

		Player.Run("wait 0.5", "press");
		Assert.True(GameManager.Instance.IsStop());
	}
}
