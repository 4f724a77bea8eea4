using UnityEngine;
using ProBuilder2.Common;

public class HighlightNearestFace : MonoBehaviour
{
	public float travel = 50f;
	public float speed = .2f;

	pb_Object target;
	pb_Face nearest;

	void Start()
	{
		target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up);	// create pb_Object

		target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);	// set material to default
		// Offset by half of travel. The wandering point below spans about 0 to travel on x and z,
		// since PerlinNoise returns values near 0..1.
		target.transform.position = new Vector3(travel * .5f, 0f, travel * .5f);	// move object origin

		target.ToMesh();
		target.Refresh();
		
		// move camera to level out sphere with floor
		Camera main = Camera.main;
		main.transform.position = new Vector3(25f, 40f, 0f);
		main.transform.localRotation = Quaternion.Euler(new Vector3(65f, 0f, 0f));
	}

	void Update()
	{	
		// speed scales how fast the point drifts across the noise field.
		float time = Time.time * speed;

		// move position around a 2D perlin map
		Vector3 position = new Vector3(Mathf.PerlinNoise(time, time) * travel, 2f, Mathf.PerlinNoise(time+1f, time+1f) * travel);
		
		transform.position = position;

		if(target == null)
		{
			Debug.LogWarning("Missing the ProBuilder Mesh target!");
			return;
		}

		// inverse transform point so that the position is in local space
		Vector3 lpos = target.transform.InverseTransformPoint(transform.position);

		// restore color of the last face only
		if(nearest != null)
			target.SetFaceColor(nearest, Color.white);

		// find the face nearest the position and color it
		// *note* not the most efficient way to do this.  Recommend
		// building some sort of tree map when you need to perform many
		// nearest vertex averages.

		int len = target.faces.Length;

		// Starting at infinity makes the first face's distance always win.
		float mag = Mathf.Infinity;

		// Seeding with the first face means some face is always colored. A plane with no faces
		// would throw here.
		nearest = target.faces[0];

		for(int i = 0; i < len; i++)
		{
			float m = Vector3.Distance(lpos, FaceCenter(target, target.faces[i]));

			if( m < mag)
			{
				mag = m;
				nearest = target.faces[i];
			}
		}
		
		// Colors set with SetFaceColor only show on the mesh after RefreshColors.
		target.SetFaceColor(nearest, Color.blue);
		target.RefreshColors();
	}

	// Returns the median position value for a face.
	Vector3 FaceCenter(pb_Object pb, pb_Face face)
	{
		Vector3[] verts = pb.vertices;

		Vector3 median = Vector3.zero;

		foreach(int i in face.distinctIndices)
		{
			median.x += verts[i].x;
			median.y += verts[i].y;
			median.z += verts[i].z;
		}

		// Averages over distinct indices only, so shared vertices are not counted twice. A face
		// with none gives a division by zero.
		float len = face.distinctIndices.Length;
		median.x /= len;
		median.y /= len;
		median.z /= len;

		return median;
	}
}
