/*
 * ScriptableObject asset holding the goods table as a list of named sheets; each sheet is a list
 * of rows, and each row holds an ID, name, description text, log text, image name, category number
 * and price.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_goodslist : ScriptableObject {

  [SerializeField]
  public List<Sheet> sheets = new List<Sheet>();

  // Sheet [Serializable]
  [System.SerializableAttribute]
  public class Sheet {

    public string name = string.Empty;
    
    public List<Param> list = new List<Param>();

  }

  // Param [Serializable]
  [System.SerializableAttribute]
  public class Param {
  
    public int ID;
  
    public string Name;
  
    public string Text;
  
    public string Log;
  
    public string ImgName;
  
    public int Category;
  
    public double Price;

  }
}
