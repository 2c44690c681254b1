/*
 * Checks MyVector2's position and size conversions between viewport, screen, world and game space.
 * The constructor fixes a 1280x720 screen and fills BillCamera's static fields from the camera and
 * a fixed game mapping. Each test compares a conversion with the value got straight from the
 * camera, and Dispose puts the old statics back.
 */
using System;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// MyVector2 against the engine stand-in's top-down camera on a 1280x720 screen. The camera
/// fields are set from Camera.main as BillCamera.start() sets them; the game mapping is a known one.
/// </summary>
public class CoordTests : IDisposable
{
	/// <summary>
	/// Game to world is wx = ax1*gx + ax0 and wz = ay1*gy + ay0, so game (100, 200) lands at world
	/// (-5.6, 1).
	/// </summary>
	const float ax1 = 0.02f, ax0 = -7.6f, ay1 = -0.02f, ay0 = 5f;
	readonly int oldW = Screen.width, oldH = Screen.height;
	/// <summary>
	/// Field initializers run before the constructor body, so these hold the values it overwrites.
	/// </summary>
	readonly float[] old = { BillCamera.sd2wd, BillCamera.ax1, BillCamera.ax0, BillCamera.ay1, BillCamera.ay0 };
	readonly Vector3 oldLB = BillCamera.wLB, oldRT = BillCamera.wRT;

	public CoordTests()
	{
		Screen.width = 1280;
		Screen.height = 720;
		BillCamera.wLB = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		BillCamera.wRT = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
		// Screen pixels per world unit across the width.
		BillCamera.sd2wd = Screen.width / Mathf.Abs(BillCamera.wLB.x - BillCamera.wRT.x);
		BillCamera.ax1 = ax1; BillCamera.ax0 = ax0; BillCamera.ay1 = ay1; BillCamera.ay0 = ay0;
	}

	public void Dispose()
	{
		Screen.width = oldW;
		Screen.height = oldH;
		BillCamera.sd2wd = old[0]; BillCamera.ax1 = old[1]; BillCamera.ax0 = old[2]; BillCamera.ay1 = old[3]; BillCamera.ay0 = old[4];
		BillCamera.wLB = oldLB; BillCamera.wRT = oldRT;
	}

	static void near(float x, float y, MyVector2 v, CoordSpace cs)
	{
		Assert.Equal(cs, v.cs);
		Assert.Equal(x, v.x, 0.001);
		Assert.Equal(y, v.y, 0.001);
	}

	[Fact]
	public void PositionStepsUpFromViewportToGame()
	{
		MyVector2 v = new MyVector2(0.25f, 0.75f);
		// 0.25 × 1280 = 320 and 0.75 × 720 = 540.
		near(320, 540, v._convertAbs(CoordSpace.CS_SCREEN), CoordSpace.CS_SCREEN);
		Vector3 w = Camera.main.ScreenToWorldPoint(new Vector3(320, 540, 0));
		near(w.x, w.z, v._convertAbs(CoordSpace.CS_WORLD), CoordSpace.CS_WORLD);
		// The inverse of the game mapping, with world z standing for game y.
		near((w.x - ax0) / ax1, (w.z - ay0) / ay1, v._convertAbs(CoordSpace.CS_GAME), CoordSpace.CS_GAME);
	}

	[Fact]
	public void GamePositionGoesToScreenAndBack()
	{
		MyVector2 v = new MyVector2(100, 200, CoordSpace.CS_GAME);
		Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(ax1 * 100 + ax0, 0, ay1 * 200 + ay0));
		near(s.x, s.y, v._convertAbs(CoordSpace.CS_SCREEN), CoordSpace.CS_SCREEN);
		near(s.x / 1280, s.y / 720, v._convertAbs(CoordSpace.CS_VIEWPORT), CoordSpace.CS_VIEWPORT);
		near(100, 200, v._convertAbs(CoordSpace.CS_GAME), CoordSpace.CS_GAME);
	}

	[Fact]
	public void SizeScalesWithoutOffsets()
	{
		// convert only scales, so the size should equal the gap between two absolute positions 0.5
		// and 0.25 apart, and should convert back to the same viewport size.
		MyVector2 size = new MyVector2(0.5f, 0.25f).convert(CoordSpace.CS_GAME);
		MyVector2 from = new MyVector2(0.1f, 0.2f)._convertAbs(CoordSpace.CS_GAME);
		MyVector2 to = new MyVector2(0.6f, 0.45f)._convertAbs(CoordSpace.CS_GAME);
		near(to.x - from.x, to.y - from.y, size, CoordSpace.CS_GAME);
		near(0.5f, 0.25f, size.convert(CoordSpace.CS_VIEWPORT), CoordSpace.CS_VIEWPORT);
	}
}
