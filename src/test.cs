/*
 * Unity asset holding rows of three strings: name, classes and said.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class test : ScriptableObject
{
	public List<Param> param = new List<Param>();
 
	[System.Serializable]
	public class Param
	{
		public string name;
		public string classes;
		public string said;
	}
}
