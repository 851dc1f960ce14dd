/*
 * Holds one skill row's id, name and list of info strings. CSVReaderSkillInfoData.GetData builds
 * it through the three-argument constructor, while the parameterless constructor leaves the list
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillDataCsv  {
	private int id;
	private string name;
	private List<string> infos;

    public SkillDataCsv() { }
    public SkillDataCsv(int _id, string _name, List<string> _infos)
    {
        this.Id = _id;
        this.Name = _name;
        this.Infos = _infos;
    }

    public int Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public List<string> Infos
    {
        get
        {
            return infos;
        }

        set
        {
            infos = value;
        }
    }
}
