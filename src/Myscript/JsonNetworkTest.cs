/*
 * Builds child mesh objects under this GameObject from a JSON text asset at startup. Start
 * deserializes the asset into a Root. For each Mesh entry it creates a child GameObject with a
 * MeshFilter and a MeshRenderer using beetle_m. It converts the entry's positions, first UV set
 * and first normal set into Unity arrays and assigns them, with the triangle list, to a new
 * UnityEngine.Mesh. The object must already have a MeshFilter, which receives a separate empty
 * mesh.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

//Deserialize the JSON data into .NET Framework objects using the JsonConvert class:

namespace Myscript{
    public class JsonNetworkTest:MonoBehaviour{
        public UnityEngine.Mesh mesh;
        public TextAsset jsonFile;
        public Material beetle_m, beetle_face;
        string myJsonResponse;
        private string bbb;
       
        
        private void Start()
        {
            
            mesh = new UnityEngine.Mesh();
            GetComponent<MeshFilter>().mesh = mesh;
            myJsonResponse = jsonFile.ToString();
            
            
            Root myDeserializedClass = JsonConvert.DeserializeObject<Root>(myJsonResponse);
            //Text로 Root Class 생성함.

            foreach (Mesh _mesh in myDeserializedClass.meshes)
            {
               
                GameObject obj = new GameObject ();
                // This local shadows the mesh field, so each child gets its own mesh.
                UnityEngine.Mesh mesh = new UnityEngine.Mesh ();

                obj.transform.parent = transform;
                obj.transform.localPosition = Vector3.zero;
             
                obj.name = _mesh.meta_material;

                MeshFilter mf = obj.AddComponent<MeshFilter>();
                Renderer mr = obj.AddComponent<MeshRenderer>();
                mr.material = beetle_m;





                mf.mesh = mesh;

                List<Vector3> vertices = new List<Vector3>();

                foreach( List<float> position in _mesh.positions)
                {
                    //position은 position 데이터 만큼 반복됨.
                    Vector3 vertex = new Vector3();
                    // Each position needs at least three floats; extra values are ignored and
                    // fewer throw.
                    vertex.x = position[0];
                    vertex.y = position[1];
                    vertex.z = position[2];
                    vertices.Add(vertex);

                }


                List<Vector2> uv = new List <Vector2>();
                // Only the first UV set is read, so uv_sets must hold at least one set.
                foreach(List<float> uv_position in _mesh.uv_sets[0])
                {
                  
                    
                    Vector2 uvs = new Vector2();
                    uvs.x = uv_position[0];
                    // V is flipped, so a stored 0.25 becomes 0.75.
                    uvs.y = 1-uv_position[1];

                    if (_mesh.meta_material == "mat_mount_beetle_face")
                             { 
                        Debug.Log(uvs);
                          }
                    
                    uv.Add(uvs);
                }

                List<Vector3> normals = new List<Vector3>();
                foreach(List<float> normals_data in _mesh.normal_sets[0])
                {
                    Vector3 vn = new Vector3();
                    vn.x = normals_data[0];
                    vn.y = normals_data[1];
                    vn.z = normals_data[2];
                    normals.Add(vn);
                }



                // Vertices are set before triangles because Unity checks triangle indices against
                // the current vertex count. The uv and normal arrays are expected to match that
                // count.
                mesh.vertices = vertices.ToArray();
                mesh.uv = uv.ToArray();
                mesh.triangles = _mesh.triangles.ToArray();
                mesh.normals = normals.ToArray();

            }

        }
    }



}
