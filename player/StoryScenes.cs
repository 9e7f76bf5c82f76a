using UnityEngine;
using static Build;

static partial class Scenes
{
	static void Story()
	{
		Data();
		Cameras();
	}
	static void Back()
	{
	}
}
