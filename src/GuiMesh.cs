/*
 * Turns a scene object into a textured quad in Awake. It scales the quad by texture size and
 * converts its position with a cached screen-to-world ratio, picks a layer from the anchor, and
 * then removes this component.
 */
using UnityEngine;

public class GuiMesh : MonoBehaviour
{
	public bool bDynAlpha;
	
	public int texWidth;
	public int texHeight;
	public Texture tex;
	public MyAnchor anchor;
	
	private static BillCamera camra;

	/// <summary>
	/// NaN means the ratio has not been computed yet; the first read caches it for all instances.
	/// </summary>
	private static float m_sd2wd = float.NaN;
	private static Vector3 buf = new Vector3();
	private void Awake()
	{
		this.gameObject.AddComponent<MeshFilter>().mesh  = cam.mesh4VertsUV;
		
		//Material
		Material mat = Instantiate(bDynAlpha ? cam.matDynAlpha : cam.matUnlitTransp) as Material;
		mat.mainTexture = tex;
		this.gameObject.AddComponent<MeshRenderer>().material = mat;
		
		//Scale
		buf.Set( (texWidth*100f/sd2wd), (texHeight*100f/sd2wd), 1);
		gameObject.transform.localScale = buf;
		
		//Move
		buf = gameObject.transform.localPosition;
		buf.Set( buf.x/vdx2wdx, buf.z, buf.y/vdy2wdz);
		this.transform.localPosition = buf;
		
		//Layers
		this.gameObject.layer = 10 + ((int)anchor);
		
		Destroy(this);
	}
	
	
	private BillCamera cam { get { return camra ?? (camra=GameObject.Find("__CameraMain").GetComponent<BillCamera>()); }	}
	static private float sd2wd  {
		get {
			return
			float.IsNaN(m_sd2wd) ?
				( m_sd2wd =  Screen.width / Mathf.Abs(Camera.main.ViewportToWorldPoint(Vector3.zero).x - Camera.main.ViewportToWorldPoint(Vector3.one).x) )  :
				m_sd2wd;
		}
	}
	static private float vdx2wdx  { get { return sd2wd/Screen.width; } }
	static private float vdy2wdz  { get { return sd2wd/Screen.height;} }
}
