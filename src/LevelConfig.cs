/*
 * Lazily loads the "LevelConfig" ScriptableObject from Resources and exposes its list of level and
 * required-experience entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelConfig : ScriptableObject {

   private static LevelConfig m_instance;
   public static LevelConfig Instance
   {
       get
       {
           // If the load fails, the instance stays null and the load is tried again on the next
           // access.
           if (m_instance == null)
           {
               m_instance = Resources.Load("LevelConfig") as LevelConfig;
           }
           return m_instance;
       }

   }

   public List<LevelData> m_listdatalevel;
}
[System.Serializable]
public class LevelData
{
    public int m_level;
    public int m_expNeed;
}
