using UnityEngine;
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
            // This object needs a MeshFilter, or this throws.
            GetComponent<MeshFilter>().mesh = mesh;



            Meshes Map01 = JsonUtility.FromJson<Meshes>(jsonFile.text);


        }
    }


    /// <summary>
    /// The attribute lets JsonUtility fill the public meshes field.
    /// </summary>
    [Serializable]
        public class Meshes
        {
        public Mesh[] meshes;

    }

    [System.Serializable]
   public class Mesh1
    {



    }
}
