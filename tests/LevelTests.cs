/*
 * Plays the driving scene through the Play helpers and checks how the game's scripts tie its
 * controls to the car, the countdown, the cameras, the menus and the tutorial. Each test first
 * loads Level. The expected numbers trace back to what Host.BuildLevel sets, such as maxMoto 300,
 * maxSteer 30 and carBreakToque 10.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
	[Fact]
	public void GasAndBrakeDriveTheWheels()
	{
		Load("Level");
		Car car = Get<Car>("Car");
		Assert.Equal(-1, car.rigidbody.centerOfMass.y);
		Assert.True(Get<CameraFollow>("GodCamera").enabled);
		Assert.False(car.fistCamera.enabled);
		Assert.True(Get<AudioSource>("Bgm").isPlaying);
		Assert.Equal(0.6f, Get<tk2dSprite>("Gas").color.a);
		Assert.Equal(0.6f, Get<tk2dSprite>("Brake").color.a);
		tk2dButton gas = Get<tk2dButton>("Gas");
		gas.Press();
		Frames(1);
		// 300 is the maxMoto Host gives the car, and it goes to the front wheels.
		Assert.Equal(300, car.wfl.motorTorque);
		Assert.Equal(300, car.wfr.motorTorque);
		Assert.Equal(0, car.wbl.brakeTorque);
		Assert.True(car.motoSound.isPlaying);
		Get<tk2dUIItem>("Tierod").Click();
		gas.Press();
		// After one Tierod click the gas drives in reverse. The test expects the press alone, with
		// no frame run, to set -300.
		Assert.Equal(-300, car.wfr.motorTorque);
		gas.Release();
		Frames(1);
		Assert.Equal(0, car.wfl.motorTorque);
		// Once the gas is released, every wheel is expected to hold the car's base brake torque of
		// 10.
		Assert.All(new[] { car.wfl, car.wfr, car.wbl, car.wbr }, w => Assert.Equal(10, w.brakeTorque));
		Get<tk2dButton>("Brake").Press();
		Frames(1);
		// Braking is expected to give 100, ten times the 10 Host sets, and to light both lights.
		Assert.Equal(100, car.wbr.brakeTorque);
		Assert.True(car.leftLight.enabled && car.rightLight.enabled);
		Get<tk2dButton>("Brake").Release();
		Frames(1);
		Assert.Equal(10, car.wbr.brakeTorque);
		Assert.False(car.leftLight.enabled || car.rightLight.enabled);
	}

	[Fact]
	public void KeyboardOrWheelSteersAndTurnLightsFollow()
	{
		Load("Level");
		Car car = Get<Car>("Car");
		Input.axes["Horizontal"] = 0.5f;
		Get<tk2dButton>("Gas").Press();
		Frames(1);
		// The axis of 0.5 times maxSteer 30 gives 15, and a positive angle lights only the right
		// light.
		Assert.Equal(15, car.wfl.steerAngle);
		Assert.Equal(15, car.wfr.steerAngle);
		Assert.True(car.rightLight.enabled);
		Assert.False(car.leftLight.enabled);
		GameData.isPC = false;
		Mouse(true, 700);
		Mouse(true, 610);
		// The drag from 700 to 610 gives the wheel an angle of 700 - 610 = 90. A quarter of 360 is
		// a quarter of maxSteer 30, which is 7.5, and it is negative because a positive wheel
		// angle is a left turn.
		Assert.Equal(-7.5f, car.wfl.steerAngle);
		Assert.True(car.leftLight.enabled);
		Assert.False(car.rightLight.enabled);
		Mouse(true, 100);
		// A drag from 700 to 100 would be 600, but the wheel clamps it at 360, so the steer
		// reaches the full -30.
		Assert.Equal(-30, car.wfr.steerAngle);
		Mouse(false, 100);
		Assert.Equal(0, car.wfl.steerAngle);
	}

	[Fact]
	public void CountdownFallsAndOnlyTheCarsFirstHitOnTheConeCostsFiveSeconds()
	{
		Load("Level");
		Frames(60);
		Assert.Equal("Time:178s", Get<tk2dTextMesh>("Timetext").text);
		GameObject cone = GameObject.Find("Cone");
		float time = GameData.gameTime;
		// A hit by anything other than the car is expected to cost nothing.
		cone.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Wheel")));
		Assert.Equal(time, GameData.gameTime);
		cone.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Car")));
		cone.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Car")));
		// Two hits by the car cost 5 seconds only once.
		Assert.Equal(time - 5, GameData.gameTime);
		Frames(1);
		// The 5-second penalty takes the display from 178 to 173.
		Assert.Equal("Time:173s", Get<tk2dTextMesh>("Timetext").text);
	}

	[Fact]
	public void ViewSwapsTheCamerasAndStopPausesTheCountdown()
	{
		Load("Level");
		GameObject god = GameObject.Find("GodCamera");
		Transform godPoint = GameObject.Find("GodPoint").transform;
		Assert.Equal(godPoint.position, god.transform.position);
		godPoint.position = new Vector3(0, 10, -45);
		Frames(1);
		// The camera is expected to move a tenth of the way from y 20 toward the new 10 in one
		// frame.
		Assert.Equal(19, god.transform.position.y, 3);
		Camera first = Get<Car>("Car").fistCamera;
		tk2dUIItem view = Get<tk2dUIItem>("View");
		view.Click();
		Assert.False(god.active);
		Assert.True(first.enabled && first.gameObject.active);
		view.Click();
		Assert.True(god.active);
		Assert.False(first.enabled || first.gameObject.active);

		tk2dUIItem stop = Get<tk2dUIItem>("Stop");
		stop.Click();
		// The Stop click shows the menu through a half-second scale tween, and the test expects it
		// to be full size after these frames.
		Frames(30);
		Assert.Equal(1, Scale("StopMenu").x);
		float time = GameData.gameTime;
		Frames(10);
		Assert.Equal(time, GameData.gameTime);
		stop.Click();
		Frames(10);
		Assert.True(GameData.gameTime < time);
		// Two clicks a few frames apart pause and resume again, and the menu is expected to end
		// hidden.
		stop.Click();
		Frames(5);
		stop.Click();
		Frames(30);
		Assert.Equal(0, Scale("StopMenu").x);
	}

	[Fact]
	public void TimeOutShowsTheGameOverMenuWhoseButtonsWork()
	{
		Load("Level");
		// Only just above zero, so two frames run the time out.
		GameData.gameTime = 0.01f;
		Frames(2);
		Assert.True(GameData.isGameOver && GameData.isStop);
		Assert.False(Get<AudioSource>("Bgm").isPlaying);
		GameOverMenu menu = Get<GameOverMenu>("GameOverMenu");
		Frames(20);
		Assert.False(menu.gameOverSound.isPlaying);
		Frames(10);
		Assert.True(menu.gameOverSound.isPlaying);
		Assert.Equal(1, Scale("GameOverMenu").x);
		Assert.DoesNotContain("ShowFullScreenAdCs gamegift", AdunionIns.Instance.calls);
		Frames(10);
		Assert.Contains("ShowFullScreenAdCs gamegift", AdunionIns.Instance.calls);
		Get<tk2dUIItem>("More").Click();
		Get<tk2dUIItem>("Rate").Click();
		Assert.Equal(new[] { "ShowFullScreenAdCs gamedefault", "ShowFullScreenAdCs gamedetail" }, AdunionIns.Instance.calls.TakeLast(2));

		Get<tk2dUIItem>("Reset").Click();
		Assert.False(GameData.isGameOver || GameData.isStop);
		// Reset is expected to reload the scene, so a new GameOverMenu replaces the old one.
		Assert.NotSame(menu, Get<GameOverMenu>("GameOverMenu"));
		// A zero-length frame gives the reloaded scene's behaviours OnEnable and Start before Back
		// is clicked.
		Engine.Frame(0);
		Get<tk2dUIItem>("Back").Click();
		// No StartSurface builder is registered, so the stub empties the scene but still records
		// the name.
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Assert.Equal("CloseBannerAdCs", AdunionIns.Instance.calls.Last());
	}

	[Fact]
	public void TutorialWalksThroughItsWidgetsOnFirstRunOnly()
	{
		Load("Level");
		DisplayWidgetsControl tutorial = Get<DisplayWidgetsControl>("Tutorial");
		Assert.Equal(new float[] { 1, 0, 0, 0, 0, 0 }, tutorial.widgets.Select(w => w.transform.localScale.x));
		for (int i = 0; i < 4; i++)
		{
			tutorial.buttons[i].Click();
			Assert.Equal(0, tutorial.widgets[i].transform.localScale.x);
			Assert.Equal(1, tutorial.widgets[i + 1].transform.localScale.x);
		}
		tutorial.buttons[4].Click();
		Frames(1);
		Assert.Equal(0, tutorial.widgets[4].transform.localScale.x);
		Assert.Equal(0, tutorial.widgets[5].transform.localScale.x);
		// Moving the car from its start at z -30 to z -10 is what the test expects to bring up the
		// last widget.
		GameObject.Find("Car").transform.position = new Vector3(0, 0, -10);
		Frames(1);
		Assert.Equal(1, tutorial.widgets[5].transform.localScale.x);
		tutorial.buttons[5].Click();
		Assert.Null(GameObject.Find("Tutorial"));
		// A second visit to Level is expected to have no tutorial.
		Open("Level");
		Assert.Null(GameObject.Find("Tutorial"));
	}
}
