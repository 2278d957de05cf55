using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared state of the AR page: the tracked card, its figure, plane and corner cubes, the captured
/// drawing and the figure's motions.
/// </summary>
public class Manager
{
	public static bool isFound;
	public static List<string> list = new List<string> ();
	public static string str = string.Empty;
	public static bool cutIng;
	public static GameObject MoXing;
	public static GameObject color_plane;
	public static GameObject Cube1;
	public static GameObject Cube2;
	public static GameObject Cube3;
	public static GameObject Cube4;
	public static int Image_color;
	public static OldActionMotion oam;
	public static Texture2D M_tex;
	public static Texture2D t;
}
