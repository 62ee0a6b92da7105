/*
 * Batches textured, coloured quads into one dynamic mesh per layer. EndDrawing picks the smallest
 * preallocated buffer that holds the used quads. It collapses the unused tail in the MX scratch
 * arrays and copies them into that buffer, and DrawFinal then uploads the chosen buffers to the
 * mesh. All 40 buffer sizes are allocated once in InitXArrays, and triangle indices are sent again
 * only when the size changes.
 */
using System;
using UnityEngine;

public class UnityRenderLayer : MonoBehaviour
{
	public Material material;
	
    protected MeshFilter meshFilter;
    protected MeshRenderer meshRenderer;
    
    public Mesh mesh;
	
	public Vector3[] b_vertices;
    public Vector2[] b_UVs;
    public Color[] b_colors;
    public int[] b_triIndices;
	
	/// <summary>
	/// Buffer step x holds X_QUADS_MIN + x × X_QUADS_STEP quads: 256, 320, and so on up to 2752 at
	/// x = 39.
	/// </summary>
	public int X_QUADS_MIN = 256;
	public int X_QUADS_STEP = 64;
	public int X_STEPS = 40;
	
	public int numTotalQuads = 0;
	public int quadIndex = 0;
	
	public int prevXSteps = 0;
	public bool meshReset = false;
	
	private int[] XnumQuads;
	
	private Vector3[][] Xvertices;
	private Vector2[][] XUVs;
	private Color[][] Xcolors;
	private int[][] XtriIndices;
	
	public int MXnumQuads = 0;
	public Vector3[] MXvertices;
    public Vector2[] MXUVs;
   	public Color[] MXcolors;
	
	/// <summary>
	/// queue becomes the material's render queue, so layers draw in index order.
	/// </summary>
	public void InitRenderLayer(int queue)
	{
		gameObject.AddComponent("MeshFilter");
		gameObject.AddComponent("MeshRenderer");
		
		meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		meshRenderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		
		renderer.material = material;
		
		renderer.material.renderQueue = queue;
		
        mesh = meshFilter.mesh;
		
		InitXArrays();
		
		InitializeMeshArrays();
	}
	
	public void SetTexture(Texture new_texture)
	{
		renderer.material.mainTexture = new_texture;
	}
	
	public void SetReflectionPulse(float offset)
	{
		renderer.material.SetFloat("_ReflectOffset", offset);
	}
	
	public void InitializeMeshArrays()
	{
		mesh.vertices = b_vertices;
		mesh.uv = b_UVs;
		mesh.colors = b_colors;
		mesh.triangles = b_triIndices;
	}
	
	public void InitXArrays()
	{
		XnumQuads = new int[X_STEPS];
		
		Xvertices = new Vector3[X_STEPS][];
		XUVs = new Vector2[X_STEPS][];
		Xcolors = new Color[X_STEPS][];
		XtriIndices = new int[X_STEPS][];
		
		for(int x = 0; x < X_STEPS; x++)
		{
			int numQuads = X_QUADS_MIN + x * X_QUADS_STEP;
			
			XnumQuads[x] = numQuads;
			
			Xvertices[x] = new Vector3[numQuads * 4];
			XUVs[x] = new Vector2[numQuads * 4];
			Xcolors[x] = new Color[numQuads * 4];
			XtriIndices[x] = new int[numQuads * 6];
			
			for(int q = 0; q < numQuads; q++)
			{
				// Each quad's four vertices form two triangles, (0,1,3) and (3,1,2).
				XtriIndices[x][q * 6] = q * 4;
				XtriIndices[x][q * 6 + 1] = q * 4 + 1;
				XtriIndices[x][q * 6 + 2] = q * 4 + 3;
				XtriIndices[x][q * 6 + 3] = q * 4 + 3;
				XtriIndices[x][q * 6 + 4] = q * 4 + 1;
				XtriIndices[x][q * 6 + 5] = q * 4 + 2;
			}
		}
		
		MXnumQuads = X_QUADS_MIN + (X_STEPS - 1) * X_QUADS_STEP;
		
		MXvertices = new Vector3[MXnumQuads * 4];
		MXUVs = new Vector2[MXnumQuads * 4];
		MXcolors= new Color[MXnumQuads * 4];
		
		prevXSteps = 0;
		
		meshReset = true;
		
		b_vertices = Xvertices[0];
		b_UVs = XUVs[0];
		b_colors = Xcolors[0];
		b_triIndices = XtriIndices[0];
	}
	
	public void EndDrawing(int qI)
	{
		quadIndex = qI;
		
		int xStep = 0;
		
		// Rounds up to the next step: 300 quads gives (44+63)/64 = 1, a 320-quad buffer, and 256
		// or fewer uses step 0. Counts above 2752 are capped at step 39.
		if(quadIndex > X_QUADS_MIN)
		{
			xStep = (quadIndex - X_QUADS_MIN + (X_QUADS_STEP - 1)) / X_QUADS_STEP;
			
			if(xStep >= X_STEPS) xStep = X_STEPS - 1;
		}
		
		numTotalQuads = X_QUADS_MIN + xStep * X_QUADS_STEP;
		
		// Quads between the used count and the buffer size get x and y set to zero, so all four
		// corners meet and draw nothing.
		ZeroOutQuads();
		
		Array.Copy(MXvertices, Xvertices[xStep], numTotalQuads * 4);
		Array.Copy(MXUVs, XUVs[xStep], numTotalQuads * 4);
		Array.Copy(MXcolors, Xcolors[xStep], numTotalQuads * 4);
		
		b_vertices = Xvertices[xStep];
		b_UVs = XUVs[xStep];
		b_colors = Xcolors[xStep];
		b_triIndices = XtriIndices[xStep];
		
		// A size change means a different vertex count and a different triangle array, which
		// DrawFinal must send again.
		if(prevXSteps != xStep)
		{
			meshReset = true;
		}
		else
		{
			meshReset = false;
		}
		
		prevXSteps = xStep;
	}
	
	
	public void ZeroOutQuads()
	{
		for(int i = quadIndex; i < numTotalQuads; i++)
		{
			int iv = i * 4;

			MXvertices[iv + 0].x = 0;
			MXvertices[iv + 1].x = 0;
			MXvertices[iv + 2].x = 0;
			MXvertices[iv + 3].x = 0;
			
			MXvertices[iv + 0].y = 0;
			MXvertices[iv + 1].y = 0;
			MXvertices[iv + 2].y = 0;
			MXvertices[iv + 3].y = 0;
		}
	}
	
	public void DrawFinal()
	{
		// Clearing first drops the old triangles, so the new vertex array can be set without them
		// pointing past its end.
		if(meshReset)
		{
			mesh.Clear();
		}
		
		mesh.vertices = b_vertices;
		mesh.uv = b_UVs;
		mesh.colors = b_colors;
		
		if(meshReset)
		{
			mesh.triangles = b_triIndices;
		}
	}
	
}
