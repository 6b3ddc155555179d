/*
 * Checks camera controls in demo scene 1 through Program.Execute. It covers edge panning with the
 * mouse at the right edge, the c key, scroll changing orthographicSize, the z key blocking further
 * scroll zoom, and f1 jumping to a fixed view while switching panning. It also covers Zoom.Status
 * turning panning and a child object off, and CameraAttach following an object.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	[Fact]
	public void J20_Camera () {
		Host.Reset();
		DemoScenes.Register();
		Application.LoadLevel(1);
		Host.Run(0.5f);
		Camera cam = Camera.main;
		GameObject medic = GameObject.Find("Medic");

		Program.Execute("key space");
		Host.MouseAt(new Vector3(1020f, 384f, 0f));
		Host.Run(0.5f);
		Assert.InRange(cam.transform.position.x, 0.5f, 7.9f);
		Host.Run(5f);
		// After 5.5 seconds of edge panning the camera has come to rest at x 8.
		Assert.Equal(8f, cam.transform.position.x, 3);
		Program.Execute("key c");
		Host.Run(0.5f);
		Assert.True(cam.transform.position.x > 8.5f);
		Program.Execute("key space");
		Host.MouseAt(new Vector3(512f, 384f, 0f));

		Program.Execute("scroll 1");
		Assert.Equal(5f, cam.orthographicSize);
		Program.Execute("scroll -3");
		Assert.Equal(6f, cam.orthographicSize);
		Program.Execute("key z");
		Program.Execute("scroll 1");
		Assert.Equal(6f, cam.orthographicSize);

		Program.Execute("key f1");
		Assert.Equal(new Vector3(-6f, 6f, -10f), cam.transform.position);
		Assert.False(cam.GetComponent<EdgePan>().PanningEnabled);
		Program.Execute("key f1");
		Assert.True(cam.GetComponent<EdgePan>().PanningEnabled);

		cam.GetComponent<Zoom>().Status(false, false);
		Assert.False(cam.GetComponent<EdgePan>().enabled);
		Assert.False(GameObject.Find("Main Camera").transform.GetChild(0).gameObject.activeSelf);

		cam.gameObject.AddComponent<CameraAttach>().attachedObject = medic;
		medic.transform.position = new Vector3(3f, 1f, 0f);
		Host.Step();
		Assert.Equal(new Vector3(3f, 1f, -10f), cam.transform.position);
	}
}
