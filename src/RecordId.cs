/*
 * Holds a material id set on the component; its Start and Update methods do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordId : MonoBehaviour
{
    public int materId;
    MaterialControl instance;
    Dictionary<string, int> materialDic;
    
    void Start()
    {
       
    }

   
    void Update()
    {
        
    }
}
