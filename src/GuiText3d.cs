/*
 * Builds a text mesh in Awake from the inspector fields using the camera's font. It scales the
 * mesh by fontSize relative to screen height, moves the old z position into y and clears x and z,
 * and then removes this component.
 */
using UnityEngine;

public class GuiText3d : MonoBehaviour
{
	public string text;
	public int fontSize =12;
	public TextAnchor anchor;
	public TextAlignment alignment;
	
	public Color color = Color.white;
	
	private static BillCamera camra;
	private static Vector3 buf = new Vector3();
	private void Awake()
	{
		//TextMesh
		TextMesh tm = this.gameObject.AddComponent<TextMesh>();
		// The mesh font size is fixed at 80, and the fontSize field only drives scale. With
		// fontSize 12 and a screen height of 600, the scale is 50*12/600 = 1.
		tm.fontSize = 80;
		tm.alignment = alignment;
		tm.anchor = anchor;
		tm.text = text;
		tm.font = cam.font;
		
		//Material
		MeshRenderer r = this.gameObject.GetComponent<MeshRenderer>();
		r.material = cam.font.material;
		r.material.color = color;
		
		//Scale
		float s = 50f*fontSize/Screen.height;
		buf.Set(s,s,s);
		gameObject.transform.localScale = buf;
		
		//Move
		buf = gameObject.transform.localPosition;
		buf.Set( 0, buf.z, 0);
		gameObject.transform.localPosition = buf;
		
		////REMOVE
		Destroy(this);
	}
	
	
	private BillCamera cam { get { return camra ?? (camra=GameObject.Find("__CameraMain").GetComponent<BillCamera>()); }	}
}
