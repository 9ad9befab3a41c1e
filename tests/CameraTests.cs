/*
 * Checks that the camera orbits only while the right button is held: one frame with Mouse X at 1
 * turns it 8 degrees about the vertical axis.
 */
using System;
using UnityEngine;
using Xunit;

public class CameraTests : Play
{
	[Fact]
	public void Right_button_orbits_the_camera_about_the_board()
	{
		GameObject view = new GameObject("Main Camera");
		view.transform.position = new Vector3(0, 30, -30);
		view.AddComponent<camera>();
		Input.SetAxis("Mouse X", 1);
		Host.Frame();
		Near(new Vector3(0, 30, -30), view.transform.position);

		Input.Hold(1, true);
		Host.Frame();
		double turn = 8 * Math.PI / 180;
		Near(new Vector3((float) (-30 * Math.Sin(turn)), 30, (float) (-30 * Math.Cos(turn))), view.transform.position);
		Vector3 position = view.transform.position;
		// Forward must be the unit vector toward the origin, and sqrt(1800) is the camera's
		// distance, from 30² + 30².
		Near(new Vector3(0, 0, 0) - position / (float) Math.Sqrt(1800), view.transform.rotation * new Vector3(0, 0, 1));
	}
}
