/*
 * Spawns the level's monster waves on a timed coroutine and acts on the monsters already on
 * screen. StartGame loads the current map set from CurrentLevelData, zeroes the wave and monster
 * counters and starts SpawnEnemyPerWellen. That coroutine walks the map's wave IDs and hands each
 * picked monster to InstantiateOneEnemy, which parents the new object under a spawn point by
 * monster type and attaches a GermDrop, BossDrop or BuffDrop. GameOver stops spawning, and a
 * Relive event restarts the coroutine from the saved counters. ClearEnemy, EnemyFallHp, BigSkill
 * and EnemySpeed reach live monsters only by walking the children of the spawn points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Assets.Scripts.EventCenterController;

public class EnemySpawn : Singleton<EnemySpawn>
{
    /// <summary>
    /// InstantiateOneEnemy uses indices 0 to 2 of this array, so at least three points must be
    /// assigned.
    /// </summary>
    public Transform[] EnemyPoint;  //怪物出生点
    public Transform bossPoint;     //Boss出生点
    public Transform BuffPoint;     //Buff出生点
    public Map_Set map_Set;

    //参数
    private int index;          //生成波数战士计数器
    /// <summary>
    /// index and MonCount are not reset by GameOver, so a Relive event resumes from wave
    /// index, after the MonCount monsters already spawned.
    /// </summary>
    private int MonCount;       //生成怪物数量计数器

    /// <summary>
    /// Config of the wave in progress; it is kept between coroutine runs so a resumed wave reuses
    /// it without reloading.
    /// </summary>
    private Wellen wellen;      //配置战士类
    private Monster monster;    //配置怪物类

    private void Awake()
    {
        Instance = this;
        MEventCenter.AddListener<DefaultExcuteEnum>(MEventType.OnDefaultExcute, OnDefaultExcute);
    }

    /// <summary>
    /// 开始战斗，怪物生成器启动
    /// </summary>
    public void StartGame()
    {
        CurrentLevelData.instance.StartGame();
        map_Set = CurrentLevelData.instance.map_Set;

        Debug.LogFormat("当前第{0}关", map_Set.ID);

        index = 0;
        MonCount = 0;
        // Started by name so that GameOver's StopCoroutine with the same string can stop it; the
        // Relive restart also starts it by name.
        StartCoroutine("SpawnEnemyPerWellen");
    }

    /// <summary>
    /// 怪物生成器
    /// </summary>
    /// <returns></returns>
    IEnumerator SpawnEnemyPerWellen()
    {
        // Starts at index rather than 0, so a restart after Relive skips waves that already
        // finished.
        for (int i = index; i < map_Set.Mon_WellenID.Length; i++)
        {
            int PerMonCount = 0;
            // Resumes a wave cut off part way, because MonCount counts this wave's spawns: with
            // Amount 5 and MonCount 3, only two more are spawned. The MonCount != 0 test also
            // keeps wellen from being read before any wave has loaded. A finished wave leaves
            // MonCount equal to Amount and so takes the else branch.
            if (MonCount != 0 && MonCount < wellen.Amount)
            {
                PerMonCount = MonCount;
            }
            else
            {
                MonCount = 0;
                var wellenID = map_Set.Mon_WellenID[i];
                wellen = Wellen.GetDataByID(wellenID);
            }

            Debug.LogFormat("第{0}波,怪物{1}个", i + 1, wellen.Amount);

            while (PerMonCount < wellen.Amount)
            {
                // The Space delay comes before each spawn, including the first of a wave.
                yield return new WaitForSeconds(float.Parse(wellen.Space, CultureInfo.InvariantCulture));

                // A monster is drawn from the wave's config for each spawn. Enemy_Drop becomes its
                // falling speed, and no start transform is passed, so the prefab's own local
                // position under the spawn point is used.
                int Monster_ID = Wellen.GetOneMonster(map_Set.Mon_WellenID[i]);
                Debug.Log("怪物ID : " + Monster_ID + "怪物模型资源名 : " + Monster.GetMonPreByID(Monster_ID));
                InstantiateOneEnemy(Monster.GetMonsterObjByID(Monster_ID), float.Parse(wellen.Enemy_Drop, CultureInfo.InvariantCulture),null, map_Set.Mon_WellenID[i]);

                PerMonCount++;
                MonCount++;

            }
            // Raised only after the wave's last spawn. A stop during the wait below therefore
            // resumes at the next wave with MonCount equal to the old Amount, which forces a fresh
            // load.
            index++;
            yield return new WaitForSeconds(float.Parse(map_Set.Mon_WellenSpace[i]));
        }
        Debug.Log("完成,结束");
    }

    /// <summary>
    /// 结束游戏
    /// </summary>
    public void GameOver()
    {
        StopCoroutine("SpawnEnemyPerWellen");
    }

    /// <summary>
    /// 监听对应检视面板编写内容
    /// </summary>
    /// <param name="_defaultExcute"></param>
    private void OnDefaultExcute(DefaultExcuteEnum _defaultExcute)
    {
        if (_defaultExcute == DefaultExcuteEnum.Relive)
        {
            StartCoroutine("SpawnEnemyPerWellen");
        }
    }

    /// <summary>
    /// 清除场景怪物
    /// </summary>
    public void ClearEnemy()
    {
        // Destroy is deferred to the end of the frame, so childCount and child indices stay fixed
        // while looping.
        for (int i = 0; i < EnemyPoint.Length; i++)
        {
            for (int j = 0; j < EnemyPoint[i].childCount; j++)
            {
                if (EnemyPoint[i].GetChild(j).gameObject != null)
                {
                    Destroy(EnemyPoint[i].GetChild(j).gameObject);
                }
            }
        }

        if (bossPoint != null)
        {
            for (int i = 0; i < bossPoint.childCount; i++)
            {
                Destroy(bossPoint.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < BuffPoint.childCount; i++)
        {
            if (BuffPoint.GetChild(i).gameObject)
            {
                Destroy(BuffPoint.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 场景怪物掉血
    /// </summary>
    /// <param name="_type">出生点类型</param>
    public void EnemyFallHp(int _type)
    {
        // _type must be a valid EnemyPoint index. Only children with a GermDrop take the 1 point
        // of damage, and it counts as a non-bullet hit.
        for (int i = 0; i < EnemyPoint[_type].childCount; i++)
        {
            if (EnemyPoint[_type].GetChild(i).gameObject.GetComponent<GermDrop>())
            {
                EnemyPoint[_type].GetChild(i).gameObject.GetComponent<GermDrop>().EnemyHit(false, 1);
            }
        }
    }

    /// <summary>
    /// 大招效果
    /// </summary>
    public void BigSkill()
    {
        // Deals 10 to every GermDrop under every enemy point; bosses and buffs sit under other
        // points and are not hit.
        for (int i = 0; i < EnemyPoint.Length; i++)
        {
            for (int j = 0; j < EnemyPoint[i].childCount; j++)
            {
                if (EnemyPoint[i].GetChild(j).gameObject.GetComponent<GermDrop>())
                {
                    EnemyPoint[i].GetChild(j).gameObject.GetComponent<GermDrop>().EnemyHit(false, 10);
                }
            }
        }
    }

    IEnumerator Skill()
    {
        // BigSkill runs 0.25 seconds after ShowSkill.
        yield return new WaitForSeconds(0.25f);
        BigSkill();
    }

    /// <summary>
    /// 大招
    /// </summary>
    public void ShowSkill()
    {

        StartCoroutine("Skill");
    }

    /// <summary>
    /// 怪物减速
    /// </summary>
    /// <param name="buff">配置表</param>
    public void ShowSpeedDownSkill(Buff buff)
    {
        StartCoroutine(EnemySpeedDown(buff));
    }

    /// <summary>
    /// 改变怪物速度启动器
    /// </summary>
    /// <param name="speed"></param>
    public void EnemySpeed(float speed)
    {
        // Sets the multiplier that GermDrop.Update applies on top of each monster's DropSpeed;
        // only children carrying a GermDrop are changed.
        for (int i = 0; i < EnemyPoint.Length; i++)
        {
            for (int j = 0; j < EnemyPoint[i].childCount; j++)
            {
                if (EnemyPoint[i].GetChild(j).gameObject.GetComponent<GermDrop>())
                {
                    EnemyPoint[i].GetChild(j).gameObject.GetComponent<GermDrop>().speed = speed;
                }
            }
        }
    }

    /// <summary>
    /// 改变怪物速度
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    IEnumerator EnemySpeedDown(Buff buff)
    {
        float t = 0f;
        // Reapplies the slow once a second so monsters spawned during the buff are slowed too.
        // With Time 3 it applies at 0, 1 and 2 seconds and restores speed 1 at 3 seconds.
        while (t < float.Parse(buff.Time))
        {
            EnemySpeed(float.Parse(buff.Value, CultureInfo.InvariantCulture));
            t++;
            yield return new WaitForSeconds(1f);
        }
        // Sets speed 1 on all monsters; if another slow is still running, that slow takes effect
        // again at its next one-second step.
        EnemySpeed(1);
    }

    /// <summary>
    /// 实例化怪物
    /// </summary>
    /// <param name="_m">怪物模型</param>
    /// <param name="speed">怪物速度</param>
    /// <param name="transform">怪物初始位置</param>
    /// <param name="wellenID">怪物波数ID</param>
    public void InstantiateOneEnemy(Monster _m, float speed, Transform transform = null, int wellenID = 0)
    {
        // SetParent with false keeps the prefab's local position and scale, placing it relative to
        // the chosen point.
        GameObject go = Instantiate(FileManager.GetEnemyPrefab(_m.Modle));

        if (_m.Type == (int)EnemyTypeEnum.mon_grem_red)
        {
            go.transform.SetParent(EnemyPoint[0], false);
        }
        else if (_m.Type == (int)EnemyTypeEnum.mon_grem_yellow)
        {
            go.transform.SetParent(EnemyPoint[1], false);
        }
        else if (_m.Type == (int)EnemyTypeEnum.mon_grem_blue)
        {
            go.transform.SetParent(EnemyPoint[2], false);
        }
        else if (_m.Type == (int)EnemyTypeEnum.mon_grem_yellowred)
        {
            // Random.Range with ints excludes the upper bound, so this picks point 0 or 1. The
            // list below gives 0 or 2, and Range(1, 3) gives 1 or 2.
            go.transform.SetParent(EnemyPoint[UnityEngine.Random.Range(0, 2)], false);
        }
        else if (_m.Type == (int)EnemyTypeEnum.mon_grem_redblue)
        {
            List<int> list = new List<int>();
            list.Add(0);
            list.Add(2);
            go.transform.SetParent(EnemyPoint[list[UnityEngine.Random.Range(0, list.Count)]], false);
        }
        else if (_m.Type == (int)EnemyTypeEnum.mon_grem_yellowblue)
        {
            go.transform.SetParent(EnemyPoint[UnityEngine.Random.Range(1, 3)], false);
        }

# region 这是关卡Boss部分
        //如果型为Boss
        else if (_m.Type == (int)EnemyTypeEnum.Boss)
        {
            go.transform.SetParent(bossPoint, false);
            // Bosses return here with a BossDrop, so they get no GermDrop and are not reached by
            // the GermDrop-based skills.
            BossDrop bossDrop = go.AddComponent<BossDrop>();
            bossDrop.monster = _m;
            bossDrop.enemyTypeEnum = EnemyTypeEnum.Boss;
            bossDrop.BossWellenID = wellenID;
            return;
        }
# endregion

# region 这是UI边的
        else if (_m.Type > (int)EnemyTypeEnum.buff)
        {
            // Any type above buff takes this branch, and speed goes to the BuffDrop's Drop_Speed.
            go.transform.SetParent(BuffPoint, false);
            var buff = go.AddComponent<BuffDrop>();
            buff.monster = _m;
            buff.Drop_Speed = speed;
            buff.enemyTypeEnum = EnemyTypeEnum.buff;
            return;
        }
# endregion

        // Reached by the colour types above and by any type that matches no branch, which then
        // keeps no parent. The GermDrop's Start runs later, after these fields are assigned.
        GermDrop germdrop = go.AddComponent<GermDrop>();
        germdrop.monster = _m;
        germdrop.DropSpeed = speed;
        germdrop.enemyTypeEnum = EnemyTypeEnum.Monster;
        // The parameter named transform hides the component's own transform; when one is given,
        // its world position overrides the local placement from SetParent.
        if (transform != null)
        {
            germdrop.transform.position = transform.position;
        }
    }
    private void OnDestroy()
    {
        // Unregisters so a destroyed spawner no longer receives Relive events.
        MEventCenter.RemoveListener<DefaultExcuteEnum>(MEventType.OnDefaultExcute, OnDefaultExcute);
    }
}
