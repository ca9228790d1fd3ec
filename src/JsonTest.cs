/*
 * Parses the assigned text asset with Unity's JsonUtility into an object whose employees array
 * holds first and last names, then logs one line per employee.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class JsonTest : MonoBehaviour
{
    public TextAsset jsonFile;

    void Start()
    {
        Employees jsonObject = JsonUtility.FromJson<Employees>(jsonFile.text);

        foreach (Employee2 employee2 in jsonObject.employees)
        {
            Debug.Log("Found employee: " + employee2.firstName + " " + employee2.lastName);
        }
    }

}

[Serializable]
public class Employee2
{
    public string firstName;
    public string lastName;

}
[Serializable]
public class Employees
{
    public Employee2[] employees;


}
