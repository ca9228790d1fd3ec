/*
 * Builds a flat, front-facing terrain strip of block columns at startup, one column per unit of x.
 * Start fills blocksHighs through SetChunk and only then calls GenerateChunk, which turns each
 * height into child mesh objects, so the heights must exist before any mesh is built. Each column
 * gets a dirt stack capped by one dirt_snowy block, plus a lowered copy one unit toward -Z.
 */
using System.Collections.Generic;
using UnityEngine;

public class CubeBG : MonoBehaviour
{
    /// <summary>
    /// Corners of one unit quad in the z=0 plane, ordered bottom-left, bottom-right, top-left,
    /// top-right; uvs maps each corner to the matching texture corner.
    /// </summary>
    public static Vector3[] vertices = new Vector3[]{ new Vector3(0,0,0), new Vector3(1,0,0), new Vector3(0,1,0), new Vector3(1,1,0),  };

    public  static Vector2[] uvs = new Vector2[]{ new Vector2(0,0),new Vector2(1,0),new Vector2(0,1),new Vector2(1,1)};
    

    public Material dirt;
    public Material dirt_snowy;
    public Material snow;
    public int blockhigh;
    public int chunkLenth;
    public int startHigh;
    public int endHight;
    public List<int> blocksHighs;
    public int subblockDown;
    public int subblockHigh;
    public PolygonCollider2D polygonCollider;

    // Start is called before the first frame update
    void Start()
    {
        SetChunk(chunkLenth);
        GenerateChunk();

    }

    // Update is called once per frame
    void Update()
    {
    }

    #region 
    public void GenerateChunk(){
        GenerateRow(chunkLenth);
    }

    public int SetChunk(int lenth1){
        chunkLenth = lenth1;
        blocksHighs = new List<int>();
        for(int i =0;i<chunkLenth;i++){
            int high = 0;
            // Integer Random.Range excludes its upper bound, so the noise is -2, -1, 0 or 1.
            int dataRandom = Random.Range(-2,2);
            // The cast truncates toward zero, so the sine part spans -5 to 5; for a chunk at world
            // x 0, column 8 gives sin(1.6)*6 ≈ 5.997, which truncates to 5, and the noise is added
            // to that.
            high = (int)(Mathf.Sin((transform.position.x + i) /5f)*6) + dataRandom ;
            blocksHighs.Add(high);
        }
        // Returns the last column's height, so lenth1 must be at least 1 or this index fails.
        return blocksHighs[lenth1-1];
    }

    private void GenerateMesh(Vector3 localPos, int high, string name, Material mater){
        if(high>0){
            List<Vector3> vers = new List<Vector3>();
            List<Vector2> UVS = new List<Vector2>();
            List<int> Faces = new List<int>();
            List<Vector3> Normals = new List<Vector3>();
            for(int h=0;h<high;h++){
            Vector3 heights = h*Vector3.up;
            // Each layer adds four vertices, so layer h starts at index h*4 and its two triangles
            // only reference that layer's corners.
            int vcount = h*4;
            vers.Add(heights + vertices[0]);
            vers.Add(heights + vertices[1]);
            vers.Add(heights + vertices[2]);
            vers.Add(heights + vertices[3]);
            UVS.AddRange(uvs);
            Normals.Add(Vector3.back*0.1f);
            Normals.Add(Vector3.back*0.1f);
            Normals.Add(Vector3.back*0.1f);
            Normals.Add(Vector3.back*0.1f);
            Faces.AddRange(new int[]{
                vcount + 0, vcount + 3, vcount + 1, 
                vcount + 0, vcount + 2, vcount + 3
                });
            }
            GameObject go = new GameObject(name);
            go.transform.parent = this.transform;
            go.transform.localPosition = localPos;
            MeshFilter m = go.AddComponent<MeshFilter>();
            MeshRenderer mr = go.AddComponent<MeshRenderer>();
            Mesh mes = new Mesh();
            m.mesh = mes;
            mr.material = mater;
            mes.vertices = vers.ToArray();
            mes.normals = Normals.ToArray();
            mes.uv = UVS.ToArray();
            mes.triangles = Faces.ToArray();
        }
    }

    private void GenerateSingle(Vector3 pos, int num, int bhigh){
        GenerateMesh(pos - Vector3.up*bhigh, bhigh, "Dirt" + num.ToString(), dirt);
        GenerateMesh(pos, 1, "Dirt_snow" + num.ToString(), dirt_snowy);
    }

    private void GenerateRow(int Lenth){
        for(int i =0;i<Lenth;i++){
            GenerateSingle(Vector3.right*i + blocksHighs[i]*Vector3.up, i, blockhigh);
            int randomD = Random.Range(subblockDown,subblockDown+2);
            GenerateSingle(Vector3.right*i + blocksHighs[i]*Vector3.up + Vector3.down*randomD + Vector3.back, i, subblockHigh);
        }
    }

    #endregion

}
