// Stand-in for 2D Toolkit's runtime classes (text meshes, sprites, buttons). Nothing is drawn: a
// text mesh keeps, as what the screen shows, the text it had at its last Commit.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public string shown = "";

	/// <summary>Told of every Commit, so a host can print what the screen shows.</summary>
	public static Action<tk2dTextMesh> Committed;

	public void Commit()
	{
		shown = text;
		if (Committed != null) Committed(this);
	}
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;
}

/// <summary>A click is a SendMessage of the handler's name to the target object, sent by the host.</summary>
public class tk2dButton : MonoBehaviour { }

namespace tk2dRuntime.TileMap
{
	/// <summary>The scripts only import this namespace.</summary>
	public class TileMapMarker { }
}
