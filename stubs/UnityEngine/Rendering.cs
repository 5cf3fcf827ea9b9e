// Stand-ins for Unity's camera, renderers, meshes and GUI elements (not a renderer): they hold what the scripts
// set and answer what the scripts ask, and nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Orthographic, looking along its forward axis.</summary>
	public class Camera : Behaviour
	{
		internal static readonly Dictionary<Renderer, bool> sVisible = new Dictionary<Renderer, bool>();

		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject tObject = Host.sObjects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return tObject == null ? null : tObject.GetComponent<Camera>();
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width - 0.5f) * 2f * HalfWidth, y = (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
			return new Ray(transform.position + transform.TransformDirection(new Vector3(x, y, 0f)), transform.TransformDirection(Vector3.forward));
		}

		/// <summary>OnBecameVisible and OnBecameInvisible for each enabled renderer entering or leaving the main camera's view.</summary>
		internal static void SendVisibility()
		{
			Camera tCamera = main;
			if (tCamera == null)
			{
				return;
			}
			Vector3 c = tCamera.transform.position;
			foreach (Renderer tRenderer in Host.Active<Renderer>())
			{
				Vector3 tMin, tMax;
				Physics.Bounds(tRenderer, out tMin, out tMax);
				bool tVisible = tRenderer.enabled && tMin.x < c.x + tCamera.HalfWidth && tMax.x > c.x - tCamera.HalfWidth
					&& tMin.y < c.y + tCamera.orthographicSize && tMax.y > c.y - tCamera.orthographicSize;
				bool tWasVisible;
				sVisible.TryGetValue(tRenderer, out tWasVisible);
				if (tVisible != tWasVisible)
				{
					sVisible[tRenderer] = tVisible;
					tRenderer.gameObject.SendMessage(tVisible ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { mFloats[name] = value; }
		public float GetFloat(string name) { return mFloats.TryGetValue(name, out float v) ? v : 0f; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];

		/// <summary>All the instances' vertices, each moved by its instance's matrix.</summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			vertices = combine.SelectMany(c => c.mesh.vertices.Select(v => c.transform.MultiplyPoint3x4(v))).ToArray();
		}

		/// <summary>Reorders for the GPU in Unity; there is no GPU here.</summary>
		public void Optimize()
		{
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;

		public Mesh sharedMesh
		{
			get { return mesh; }
			set { mesh = value; }
		}
	}

	/// <summary>Placed in screen pixels: its transform's x and y as a viewport position, plus pixelInset.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition, Camera camera = null)
		{
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width && screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}
}
