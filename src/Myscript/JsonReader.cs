/*
 * Deserializes a JSON text asset into a Meshes wrapper at startup and gives this object's
 * MeshFilter a new empty mesh. The parsed result remains local to Start.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;

namespace Myscript
{
    public class JsonReader : MonoBehaviour
    {
        public TextAsset jsonFile = null;
        public UnityEngine.Mesh mesh;


        private void Start()
        {
            mesh = new UnityEngine.Mesh();
            GetComponent<MeshFilter>().mesh = mesh;



            Meshes Map01 = JsonConvert.DeserializeObject<Meshes>(jsonFile.text);


        }
    }


    /// <summary>
    /// JsonConvert fills the public meshes field and each Mesh's properties.
    /// </summary>
    [Serializable]
        public class Meshes
        {
        /// <summary>
        /// Filled from a top-level "meshes" JSON array of Myscript.Mesh entries.
        /// </summary>
        public Mesh[] meshes;

    }

    [System.Serializable]
   public class Mesh1
    {



    }
}
