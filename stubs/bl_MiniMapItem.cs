// Stand-in for the minimap asset's item script, which can't be had here: on Start it puts an icon
// for its object on the minimap (the active object named MiniMap), and cacheItem holds that icon.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public GameObject cacheItem;

	void Start()
	{
		cacheItem = new GameObject(name + " icon");
		cacheItem.transform.parent = GameObject.Find("MiniMap").transform;
	}
}
