/*
 * Reads the assigned TextAsset as XML on Start and logs Column and Record elements. Column
 * elements met before the first Record count as structure and go to _MakeColumns. Once a Record is
 * seen, later Column elements go to _FillColumns together with the current record count. Each
 * Record element raises numRecord by one.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;

public partial class XMLParser : MonoBehaviour {
	public TextAsset file;
	private int numRecord;
	private bool parseStructure = true;

	private const string INT = "Int";
	private const string STRING = "String";
	private const string INT_LIST = "IntList";
	private const string STRING_LIST = "StringList";

	void Start()
	{
		Debug.Log(file);
		if(file != null)
			_ReadXML();
	}

	private void _ReadXML()
	{
		XmlTextReader reader = new XmlTextReader (new StringReader (file.text));
		// With no resolver, external DTDs and entities are not fetched while the text is read.
		reader.XmlResolver = null;
		while(reader.Read())
		{
			if(reader.NodeType != XmlNodeType.Element)
				continue;
			if(reader.Name == "Column")
			{
				if(parseStructure)
					_MakeColumns(reader.GetAttribute("name"),reader.GetAttribute("type") );
				else
					_FillColumns(reader.GetAttribute("name"),reader.GetAttribute("type") );
			}
			
			if(reader.Name == "Record"){
				parseStructure = false;
				_ParseRecords();
			}
		}
	}
	
	private void _MakeColumns(string name, string type)
	{
		Debug.Log("label = "+name+" "+type);
		_CreateColumnOfType(type);
	}

	
	private void _FillColumns(string name, string type)
	{
		Debug.Log("record "+numRecord+" : "+name+" "+type);
	}

	private void _ParseRecords()
	{
		Debug.Log("NEW RECORD///////////////////////////////");
		numRecord++;
	}

	private void _CreateColumnOfType(string type){

	}
	
}
