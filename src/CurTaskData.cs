/*
 * Holds the current level's task progress as static state shared by the whole game. InitData must
 * run after data is assigned and before any other call, because target[i] stays null until then.
 * Gameplay events then feed progress in through Kill, GetGold, ReduceLife, UpdateLife or Update,
 * each writing into curFinish. How target and finish values are read depends on data.type.
 */
using UnityEngine;

public class CurTaskData {
    public static int taskCount;					// 此关的任务个数
    public static TaskData data; 					// 任务数据
    public static float time;						// 结算时间
    public static int bulletCnt;					// 弹药数
    public static int[] curFinish;					//  当前任务完成状态
    public static int[][] target;					//  记录对应任务的目标数据
    public static int[][][] award;					//  奖励数据

    // 初始化
    static CurTaskData() 
    {
        target = new int[GlobalConstants.taskCountMax][];
        award = new int[GlobalConstants.taskCountMax][][];
        curFinish = new int[GlobalConstants.taskCountMax];
    }

    // 任务系统接口
    //--------------------------------------------------------------
    // 杀怪
    public static void Kill(int id)
    {
        for(int i=0; i < GlobalConstants.taskCountMax; ++i){
            
            // 如果还没达到目标
            if(curFinish[i] < target[i][1]){
                if(target[i][0] == id){
                    curFinish[i]++;
                }
            }
        }
    }
    // 获取金币
    public static void GetGold(int gold)
    {
        if(curFinish[0] < target[0][0]){
            curFinish[0] += gold;
            // Progress is capped at the target, so 90 out of 100 plus 25 gold stores 100.
            curFinish[0] = Mathf.Min(curFinish[0], target[0][0]);
        }
    }
    // 掉血
    public static void ReduceLife(int hurt)
    {
        // Once the value reaches zero, further damage is ignored.
        if(curFinish[0] > 0){
            curFinish[0] -= hurt;
            curFinish[0] = Mathf.Max(curFinish[0], 0);  // 限制最小值
        }
    }
    // 更新血量
    public static void UpdateLife(float life)
    {
        curFinish[0] = (int)life;
        curFinish[0] = Mathf.Max(curFinish[0], 0);  // 限制最小值
    }
    //--------------------------------------------------------------

    // 初始化当前任务数据
    public static void InitData()
    {
		// 清除上關的資料
		System.Array.Clear(curFinish, 0, curFinish.Length);

        // 设置任务数
        CurTaskData.taskCount = 0;
        for(int i=0; i < GlobalConstants.taskCountMax; ++i)
        {
            // 当前完成数,目标数,奖励
            target[i] = new int[2];

			switch(data.type)
			{
			case 1:
				// Type 1 packs a monster id and a kill count into one number. With a gap of 1000,
				// 5003 gives id 5 and count 3.
				target[i][0] = data.target[i] / (GlobalConstants.taskTargetGap);
				target[i][1] = data.target[i] % (GlobalConstants.taskTargetGap);
				break;
			case 2:
				break;
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
				target[i][0] = data.target[i];
				break;
			
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
				target[i][0] = data.target[i];
				// These types count down from the target, so progress starts full.
				curFinish[i] = data.target[i];	// 初始值
				break;
			}
			

            // 奖励
            string[] str = data.award[i].Split(';');
            award[i] = new int[str.Length][];
            for(int j=0; j < str.Length; ++j)
            {
                string[] s = str[j].Split(',');
                // Award entries are "id,count" pairs separated by ';'. Entries with fewer than two
                // fields leave award[i][j] null, and non-numeric text makes int.Parse throw.
                if(s.Length >= 2)
                {
                    award[i][j] = new int[2];
                    award[i][j][0] = int.Parse(s[0]);
                    award[i][j][1] = int.Parse(s[1]);	
                }
            }

            // 只要有一个目标不为0
            if(data.target[i] > 0){
                // Only slots with a positive target count as real tasks.
                taskCount++;
            }
        }

		// 结算时间
		time = data.time/30f;
		
		bulletCnt = data.rescount;
    }

    // 更新任务数据
    public static void Update(int finish)
    {
		switch(data.type)
		{
		case 1:
			// finish packs three two-digit counts. For 30512, the counts are 12, 5 and 3, each
			// capped at its target.
			curFinish[0] = Mathf.Min(finish % 100, 
			                           target[0][1]);
			curFinish[1] = Mathf.Min(finish / 100 % 100, 
			                           target[1][1]);
			curFinish[2] = Mathf.Min(finish / 10000  , 
			                           target[2][1]);
			break;
		case 2:
		{
			//依每位Boss進行切分
			int bosskind = TaskController.GetInstance() .
							taskBossBlackScript.bossShootState.Length;
			int bossLeftLife = finish;
			// Each boss gets one decimal digit, with the first boss in the highest digit. With 3
			// bosses and finish 101, bosses 0 and 2 get state 1.
			int value = (int) Mathf.Pow(10, bosskind - 1);
			for (int bossShootIndex = 0; bossShootIndex<bosskind; ++bossShootIndex) {
				int bosshp = bossLeftLife / value;
				// Only a digit of 1 changes a boss state; any other digit leaves it as it is.
				if(bosshp == 1){
					TaskController.GetInstance().
						taskBossBlackScript.bossShootState[bossShootIndex]
							= bosshp;
				}
				bossLeftLife = finish % value;
				value /= 10;
			}
			break;
		}
			
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
			curFinish[0] = Mathf.Clamp(finish, 0, 
			                           target[0][0]);
			break;
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
			curFinish[0] = Mathf.Min(finish, target[0][0]);  // 限制最大值
			break;
		}
    }

	public static void CompleteImmediately(){
		if(data.type == 1)
		{
			for(int i=0; i < GlobalConstants.taskCountMax; ++i)
			{
				curFinish[i] = target[i][1];
			}
		}
		else if(data.type == 2)
		{
			for (int bossindex=0;
			     bossindex<TaskController.GetInstance().taskBossBlackScript.bossShootState.Length; ++bossindex){
				TaskController.GetInstance().taskBossBlackScript.bossShootState[bossindex] = 1;
			}
		}
		else
		{
			//直接结束游戏
			time = 0.0f;
		}
	}


}
