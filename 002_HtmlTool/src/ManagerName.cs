/*
 * Names the managers and exposes them as a cached list whose order is the order in which they are
 * meant to be initialized.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏管理器名称定义
/// </summary>
public class ManagerName
{
    public const string Game = "GameManager";
    public const string Timer = "TimeManager";
    public const string Sound = "SoundManager";
    public const string Network = "NetworkManager";
    public const string Resource = "ResourceManager";
    public const string Thread = "ThreadManager";
    public const string BaseFingerGuesterManger = "BaseFingerGuesterManger";
    public const string Sqlite = "SqliteManager";

    private static List<string> mangerns;
    /// <summary>
    /// 返回顺序按照加载的顺序来初始化管理器的初始化
    /// </summary>
    public static List<string> MangerNmaes
    {
        get
        {
            // Built once on first access; the same instance is returned afterward, so any caller
            // that edits it changes the order for all later readers.
            if (mangerns == null)
            {
                mangerns = new List<string>();
                mangerns.Add(Game);
                mangerns.Add(Timer);
                mangerns.Add(Sound);
                mangerns.Add(Network);
                mangerns.Add(Resource);
                mangerns.Add(Thread);
                mangerns.Add(Sqlite);
                mangerns.Add(BaseFingerGuesterManger);
            }
            return mangerns;

        }

    }

}
