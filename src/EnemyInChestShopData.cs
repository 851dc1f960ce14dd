/*
 * Holds four integer ids and four integer lists, one id and one list for each tier named Common,
 * Rare, Epic and Legendary. CSVReaderEnemyInChestShopData creates it from a CSV row. Every
 * property is a plain get/set over its backing field, with no checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyInChestShopData  {
    private int idCommon;
    private int idRare;
    private int idEpic;
    private int idLegendary;
    private List<int> rateCommonReduction;
    private List<int> rateRareReduction;
    private List<int> rateEpicReduction;
    private List<int> rateLegendaryReduction;

    /// <summary>
    /// Leaves every id at 0 and every list null until they are set.
    /// </summary>
    public EnemyInChestShopData() { }
    /// <summary>
    /// Parameters alternate id and list per tier, matching the column order of a CSV row. The lists
    /// are stored by reference, so later changes to a list passed in, or to one read back through a
    /// property, show up in this object.
    /// </summary>
    public EnemyInChestShopData(int _idCommon, List<int> _rateCommon, int _idRare, List<int> _rateRare,
    int _idEpic, List<int> _rateEpic, int _idLegend, List<int> _rateLegend)
    {
        IdCommon = _idCommon;
        IdRare = _idRare;
        IdEpic = _idEpic;
        IdLegendary = _idLegend;
        RateCommonReduction = _rateCommon;
        RateRareReduction = _rateRare;
        RateEpicReduction = _rateEpic;
        RateLegendaryReduction = _rateLegend;
    }

    public int IdCommon
    {
        get
        {
            return idCommon;
        }

        set
        {
            idCommon = value;
        }
    }

    public int IdRare
    {
        get
        {
            return idRare;
        }

        set
        {
            idRare = value;
        }
    }

    public int IdEpic
    {
        get
        {
            return idEpic;
        }

        set
        {
            idEpic = value;
        }
    }

    public int IdLegendary
    {
        get
        {
            return idLegendary;
        }

        set
        {
            idLegendary = value;
        }
    }

    public List<int> RateCommonReduction
    {
        get
        {
            return rateCommonReduction;
        }

        set
        {
            rateCommonReduction = value;
        }
    }

    public List<int> RateRareReduction
    {
        get
        {
            return rateRareReduction;
        }

        set
        {
            rateRareReduction = value;
        }
    }

    public List<int> RateEpicReduction
    {
        get
        {
            return rateEpicReduction;
        }

        set
        {
            rateEpicReduction = value;
        }
    }

    public List<int> RateLegendaryReduction
    {
        get
        {
            return rateLegendaryReduction;
        }

        set
        {
            rateLegendaryReduction = value;
        }
    }
}
