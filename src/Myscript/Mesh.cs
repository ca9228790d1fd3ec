/*
 * Plain data classes whose property names match the JSON keys that Newtonsoft fills. Root holds
 * the mesh list, and each Mesh carries nested float lists, triangle indices and a material name.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Myscript
{
    public class Mesh
    {
        public List<List<string>> indices { get; set; }
        public string meta_material { get; set; }
        public List<List<List<float>>> normal_sets { get; set; }
        public List<List<float>> positions { get; set; }
        public List<int> triangles { get; set; }
        /// <summary>
        /// Each outer entry is one set, and JsonNetworkTest reads only index 0.
        /// </summary>
        public List<List<List<float>>> uv_sets { get; set; }
        public List<List<float>> weights { get; set; }
    }

    public class Root
    {
        public List<Mesh> meshes { get; set; }
    }



}
