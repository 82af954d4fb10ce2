// Replacement for 2D Toolkit (tk2d): text meshes, sprites named from a collection of blank sprites,
// buttons that send messages, the sound item and the UI audio manager, written from the scripts' calls.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dSlicedSprite : MonoBehaviour
{
	public string[] collection = new string[0];
	public int spriteId;
	public Color color = new Color(1, 1, 1, 1);
	public int GetSpriteIdByName(string name)
	{
		int id = System.Array.IndexOf(collection, name);
		if (id < 0) Debug.LogError("tk2dSlicedSprite " + this.name + ": no sprite named " + name);
		return id;
	}
}

/// <summary>A button: down, up and click send their messages to the target (this object when none).</summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject target;
	public string onDown = "", onUp = "", onClick = "";

	/// <summary>Taken only while the object is active and its collider enabled.</summary>
	public bool SimulateClick()
	{
		if (!gameObject.activeInHierarchy || !enabled || collider == null || !collider.enabled) return false;
		foreach (string message in new[] { onDown, onUp, onClick })
			if (message != "") (target == null ? gameObject : target).SendMessage(message);
		return true;
	}
}

public class tk2dUISoundItem : MonoBehaviour
{
}

/// <summary>Plain stand-in: there is no sound device, so the clip is only noted.</summary>
public class tk2dUIAudioManager
{
	public static tk2dUIAudioManager Instance = new tk2dUIAudioManager();
	public AudioClip lastClip;
	public void Play(AudioClip clip) { lastClip = clip; }
}
