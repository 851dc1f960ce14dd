/*
 * Small helpers shared by the game: chance rolls (the least or the greatest of two rolls, as
 * ChestRewardController.GetResult rolls), list and dictionary lookups, picking a boss by map, the
 * tutorial step from its saved name, a cooldown end time, and an Update emulated on a MEC
 * coroutine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UltiGenerics
{
    /// <summary>True when the least of two rolls in 0..100 falls under rate (a percent).</summary>
    public static bool RandomMinTwice(float rate)
    {
        return Mathf.Min(UnityEngine.Random.Range(0f, 100f), UnityEngine.Random.Range(0f, 100f)) < rate;
    }

    /// <summary>True when the greatest of two rolls in 0..100 falls under rate (a percent).</summary>
    public static bool RandomMaxTwice(float rate)
    {
        return RandomMaxTwice() < rate;
    }

    /// <summary>The greatest of two rolls in 0..100.</summary>
    public static float RandomMaxTwice()
    {
        return RandomMaxSpecal(0f, 100f);
    }

    /// <summary>The greatest of two rolls in min..max.</summary>
    public static float RandomMaxSpecal(float min, float max)
    {
        return Mathf.Max(UnityEngine.Random.Range(min, max), UnityEngine.Random.Range(min, max));
    }

    public static bool ExistIdInList(int id, List<int> list)
    {
        return list.Contains(id);
    }

    public static bool ExistInDictionary(Dictionary<int, int> dictionary, int key)
    {
        return dictionary.ContainsKey(key);
    }

    public static T GetRandomItemInList<T>(this List<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>Another transform of the list than the given one, or null when there is none.</summary>
    public static Transform GetTransformDiffirent(Transform except, List<Transform> list)
    {
        foreach (var item in list)
        {
            if (item != except) return item;
        }
        return null;
    }

    /// <summary>The skill texts of a skill row's field, "&amp;" between them.</summary>
    public static List<string> SplitSkillInfo(string input)
    {
        return new List<string>(input.Trim().Split('&'));
    }

    /// <summary>The item's type, trimmed, for the shop's price switch.</summary>
    public static string TypeItem(string type)
    {
        return type.Trim();
    }

    public static TimeSpan AddingTimeCooldown(string start, string cooldown)
    {
        return TimeSpan.Parse(start).Add(TimeSpan.Parse(cooldown));
    }

    public static TutorialController.StepProgress ConvertToStepProgress(string step)
    {
        TutorialController.StepProgress result;
        return Enum.TryParse(step, out result) ? result : TutorialController.StepProgress.Intro;
    }

    /// <summary>The boss prefab index of the boss entry for this map.</summary>
    public static int GetPrefabBoss(List<InitialDataCreate.DataBoss> bosses, int indexMap)
    {
        foreach (var boss in bosses)
        {
            if (boss.IndexMap == indexMap) return boss.IndexBoss;
        }
        return 0;
    }

    public static Vector3 GetOffsetBoss(List<InitialDataCreate.DataBoss> bosses, int indexMap)
    {
        foreach (var boss in bosses)
        {
            if (boss.IndexMap == indexMap) return boss.Offset;
        }
        return Vector3.zero;
    }

    /// <summary>Calls update once a frame while the behaviour is active and enabled, as Update would.</summary>
    public static IEnumerator<float> _EmulateUpdate(Action update, MonoBehaviour behaviour)
    {
        while (behaviour != null)
        {
            if (behaviour.isActiveAndEnabled)
            {
                update();
            }
            yield return 0f;
        }
    }
}
