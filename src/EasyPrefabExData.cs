/*
 * Turns chosen fields of a component into name, type and value strings and writes them back by
 * reflection. Subclasses override GetExData to call base first, which clears dataList, then call
 * RegisterValue once per field. SetExData matches each entry to a public field by name.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EasyPrefabsStringData
{
	public string Name;
	public string type;
	public string value;
}



public class EasyPrefabExData : MonoBehaviour {


	[HideInInspector]
	public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();





	public virtual void   GetExData()
	{
		dataList.Clear();

	}

	public virtual void   SetExData(List<EasyPrefabsStringData>  list)
	{

		for(int i=0;i<list.Count;i++)
		{
			try
			{
				System.Reflection.FieldInfo field =this.GetType().GetField(list[i].Name);

				if (field!=null)
				{
				
					// The type names match because RegisterValue stores GetType().FullName, so
					// "System.Boolean" equals typeof(bool).ToString(); any other type, such as an
					// enum, is skipped here and left to subclasses.
					if(list[i].type== typeof(bool).ToString())
					{
						field.SetValue(this,bool.Parse(list[i].value));
					}

					if(list[i].type== typeof(float).ToString())
					{
						field.SetValue(this, float.Parse(list[i].value, System.Globalization.CultureInfo.InvariantCulture));

					}
					
					if(list[i].type== typeof(int).ToString())
					{
						field.SetValue(this, int.Parse(list[i].value, System.Globalization.CultureInfo.InvariantCulture));
						
					}
					
					if(list[i].type== typeof(string).ToString())
					{
						field.SetValue(this, list[i].value);
						
					}
				}
				else
				{
				
					Debug.Log(gameObject.name+" didn't have a field :" +list[i].Name,gameObject);
				}
		
			
			
			}
			catch(System.Exception)
			{
				// A failed parse logs an error for that entry and the loop moves on to the next
				// one.
				Debug.LogError(gameObject.name+" -> Field Name "+list[i].Name+" Set Value Value Error ",gameObject);
			}
		}

	}



	public void RegisterValue<T>(T addValue,string variable)
	{

		EasyPrefabsStringData data=new EasyPrefabsStringData();

		data.Name=variable;
		data.type=addValue.GetType().FullName;
		data.value=System.Convert.ToString(addValue, System.Globalization.CultureInfo.InvariantCulture);


		dataList.Add(data);

	}


}
