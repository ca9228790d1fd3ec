/*
 * Generates one terrain chunk: a run of unit-wide block columns stepping downhill, with their
 * meshes, a matching 2D collider and sometimes a stone. A caller must first call SetChunk, which
 * fills blocksHighs and returns the last height, and then call GenerateChunk, which reads that
 * list; Start does nothing here. Each column is a dirt stack, a dirt_snowy block and a snow top
 * face, drawn once at its height and once lowered and shifted one unit toward -Z.
 */
using System.Collections.Generic;
using UnityEngine;

public class CubeRender : MonoBehaviour
{
    /// <summary>
    /// Unit cube corners: indices 0-3 lie in z=0 and 4-7 repeat them at z=1.
    /// </summary>
    public static Vector3[] vertices = new Vector3[]{ new Vector3(0,0,0), new Vector3(1,0,0), new Vector3(0,1,0), new Vector3(1,1,0), new Vector3(0,0,1), new Vector3(1,0,1), new Vector3(0,1,1), new Vector3(1,1,1),  };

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
    public GameObject stone;

    // Start is called before the first frame update
    void Start()
    {

    }

    #region 
    public void GenerateChunk(){
        GenerateRow(chunkLenth);
        GenerateCollider();
        AddStone();
    }

    public int SetChunk(int lenth1){
        chunkLenth = lenth1;
        blocksHighs = new List<int>();
        int subHigh = 0;
        for(int i =0;i<chunkLenth;i++){
            int high = 0;
            // The first column starts at 0 or -1, because Range(-1,2) gives -1, 0 or 1 and
            // negatives are clamped to 0, which makes 0 twice as likely.
            if(i==0){
                int dataRandom1 = Random.Range(-1,2);
                if(dataRandom1<0) {dataRandom1 = 0;}
                high = -dataRandom1 ;
                // subHigh is how far this column sits below a line falling about 0.3 per column;
                // the next column uses it to limit its drop.
                subHigh = -high - (int)((i + 1)*0.3f);
            }else{
                // Heights never rise, since every drop is clamped to zero or more. With subHigh at
                // 2 or above, Range(-1,1) yields only -1 or 0, so the column stays level; with
                // subHigh at 1 it may drop by 1, and lower values allow larger drops.
                if(subHigh>2) {subHigh = 2;}
                int dataRandom = Random.Range(-1,3 - subHigh);
                if(dataRandom<0) {dataRandom = 0;}
                // Example: a previous height of -1 and a drop of 1 give -2; at i=1, subHigh is
                // then 2 - (int)0.6 = 2, so column 2 stays at -2.
                high = blocksHighs[i-1] - dataRandom ;
                subHigh = -high - (int)((i + 1)*0.3f);
            }
            

            blocksHighs.Add(high);
        }
        // lenth1 must be at least 1; MapManager adds this returned height to the next chunk's
        // vertical offset.
        return blocksHighs[lenth1-1];
    }

    /// <summary>
    /// Builds a column of high unit cubes that shows only their four side faces: front, right, back
    /// and left. The tops come from GenerateMeshHead, and a high of zero or less builds nothing.
    /// </summary>
    private void GenerateMesh(Vector3 localPos, int high, string name, Material mater){
        if(high>0){
            List<Vector3> vers = new List<Vector3>();
            List<Vector2> UVS = new List<Vector2>();
            List<int> Faces = new List<int>();
            List<Vector3> Normals = new List<Vector3>();
            for(int h=0;h<high;h++){
            Vector3 heights = h*Vector3.up;
            // Each layer adds 16 vertices, four per side face, so its first index is h*16 and
            // vcount then advances by 4 for each face.
            int vcount = h*16;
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
            vcount = vcount + 4;
            vers.Add(heights + vertices[1]);
            vers.Add(heights + vertices[5]);
            vers.Add(heights + vertices[3]);
            vers.Add(heights + vertices[7]);
            UVS.AddRange(uvs);
            Normals.Add(Vector3.right*0.1f);
            Normals.Add(Vector3.right*0.1f);
            Normals.Add(Vector3.right*0.1f);
            Normals.Add(Vector3.right*0.1f);
            Faces.AddRange(new int[]{
                vcount + 0, vcount + 3, vcount + 1, 
                vcount + 0, vcount + 2, vcount + 3
                });
            vcount = vcount + 4;
            vers.Add(heights + vertices[5]);
            vers.Add(heights + vertices[4]);
            vers.Add(heights + vertices[7]);
            vers.Add(heights + vertices[6]);
            UVS.AddRange(uvs);
            Normals.Add(Vector3.forward*0.1f);
            Normals.Add(Vector3.forward*0.1f);
            Normals.Add(Vector3.forward*0.1f);
            Normals.Add(Vector3.forward*0.1f);
            Faces.AddRange(new int[]{
                vcount + 0, vcount + 3, vcount + 1, 
                vcount + 0, vcount + 2, vcount + 3
                });
            vcount = vcount + 4;
            vers.Add(heights + vertices[4]);
            vers.Add(heights + vertices[0]);
            vers.Add(heights + vertices[6]);
            vers.Add(heights + vertices[2]);
            UVS.AddRange(uvs);
            Normals.Add(Vector3.left*0.1f);
            Normals.Add(Vector3.left*0.1f);
            Normals.Add(Vector3.left*0.1f);
            Normals.Add(Vector3.left*0.1f);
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
    /// <summary>
    /// Adds one upward-facing quad across the top of a unit cube, so it lies 1 unit above localPos.
    /// </summary>
    private void GenerateMeshHead(Vector3 localPos, string name, Material mater){
            Vector3[] vers = new Vector3[]{ vertices[2], vertices[3], vertices[6], vertices[7]};
            Vector2[] UVS = uvs;
            int[] Faces = new int[]{
                0, 3, 1, 
                0, 2, 3
                };
            Vector3 heights = 0.1f * Vector3.up;
            Vector3[] Normals =  new Vector3[]{ heights, heights, heights, heights};
            GameObject go = new GameObject(name);
            go.transform.parent = this.transform;
            go.transform.localPosition = localPos;
            MeshFilter m = go.AddComponent<MeshFilter>();
            MeshRenderer mr = go.AddComponent<MeshRenderer>();
            Mesh mes = new Mesh();
            m.mesh = mes;
            mr.material = mater;
            mes.vertices = vers;
            mes.normals = Normals;
            mes.uv = UVS;
            mes.triangles = Faces;
    }

    /// <summary>
    /// Stacks bhigh dirt blocks ending just below pos, puts one dirt_snowy block at pos and caps it
    /// with the snow face, so the surface top is at pos.y + 1.
    /// </summary>
    private void GenerateSingle(Vector3 pos, int num, int bhigh){
        GenerateMesh(pos - Vector3.up*bhigh, bhigh, "Dirt" + num.ToString(), dirt);
        GenerateMesh(pos, 1, "Dirt_snow" + num.ToString(), dirt_snowy);
        GenerateMeshHead(pos, "snow" + num.ToString(), snow);
    }

    private void GenerateRow(int Lenth){
        for(int i =0;i<Lenth;i++){
            GenerateSingle(Vector3.right*i + blocksHighs[i]*Vector3.up, i, blockhigh);
            // The second row sits subblockDown or subblockDown + 1 units lower, because the
            // integer upper bound is excluded.
            int randomD = Random.Range(subblockDown,subblockDown+2);
            GenerateSingle(Vector3.right*i + blocksHighs[i]*Vector3.up + Vector3.down*randomD + Vector3.back, i, subblockHigh);
        }
    }

    /// <summary>
    /// Traces the chunk outline in local 2D space: the bottom-left corner, up to the first surface,
    /// then a horizontal run and a vertical step wherever the height changes, then down the right
    /// edge. Example with blockhigh 3 and heights [0,0,-1]: (0,-3), (0,1), (2,1), (2,0), (3,0),
    /// (3,-4).
    /// </summary>
    private void GenerateCollider(){
        if(blocksHighs!= null){
            int num = blocksHighs.Count;
            if(num>0){
                List<Vector2> twoDCords = new List<Vector2>();
                twoDCords.Add(new Vector2(0, -blockhigh));
                for(int i=0;i<num;i++){
                    if(i==0){
                        twoDCords.Add(new Vector2(i, blocksHighs[i]+1));
                    }
                    if(i>0 && blocksHighs[i-1]!= blocksHighs[i]){
                        twoDCords.Add(new Vector2(i, blocksHighs[i-1]+1));
                        twoDCords.Add(new Vector2(i, blocksHighs[i]+1));
                    }
                    
                }
                twoDCords.Add(new Vector2(num, blocksHighs[num - 1]+1));
                twoDCords.Add(new Vector2(num, blocksHighs[num - 1] - blockhigh));
                polygonCollider.points = twoDCords.ToArray();
            }
        }
    }

    private void AddStone(){
        // Float Range includes both ends, so a value above 0.5 gives roughly even odds of a stone.
        if(Random.Range(0f, 1f)>0.5f){
            int num = Random.Range(0,blocksHighs.Count);
            // blocksHighs must not be empty; the stone goes in world space on top of the chosen
            // column's surface block, at its left edge.
            Vector3 stonePos = transform.position +  Vector3.right*num +Vector3.up*(blocksHighs[num] + 1);
            Object.Instantiate(stone, stonePos, Quaternion.identity, transform);
        }
    }

    #endregion

}
