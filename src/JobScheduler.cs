/*
 * Runs repeating or delayed callbacks from a MonoBehaviour's Update instead of a coroutine per
 * job. Jobs live in a static dictionary keyed by their Action; AddJob, RemoveJob and Clear only
 * queue changes, and Update applies them after ticking, in the order removals, additions, then
 * clear. Each job counts down frames or real-time milliseconds, runs as many times as its interval
 * has elapsed, and is dropped when its count runs out or it asks to stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时任务
///     作用:
///         避免非单次的延时任务每次都新建一个Corution来写延时,计时的效率低下问题
/// 
///     特点:
///         可以立即执行或者延后执行
///         按帧或按照时间执行
///         设定执行时间次数,并可设置执行完成的回调
///         
/// 
/// </summary>
public class JobScheduler : MonoBehaviour
{
    private class JobData
    {
        public Action JobAction; // 执行的任务Action
        public EJobIntervalType JobIntervalType; //执行类型
        public int Interval; //执行的时间间隔
        public int LeftExecuteCount; //剩余执行执行次数 -1为无限执行
        public int LeftInterval; //剩余时间
        public bool RemoveFlag; //删除标志
        public Action FinishCallback; //完成回调
    }

    public enum EJobIntervalType
    {
        ByFrame, //按帧执行
        ByTime //按时间
    }

    private static Dictionary<Action, JobData> _jobDict = new Dictionary<Action, JobData>();
    private static List<JobData> _tempJobToAddList = new List<JobData>();
    private static List<Action> _tempJobToRemoveList = new List<Action>();
    private static bool _clearFlag = false;

    /// <summary>
    /// Set only while a JobAction runs, so RemoveCurrentJob can find the job calling it.
    /// </summary>
    private static JobData _curExecuteJobData = null;


    #region 静态部分

    /// <summary>
    /// 增加任务
    /// </summary>
    /// <param name="job">执行的任务Action</param>
    /// <param name="intervalType">执行类型</param>
    /// <param name="interval">执行的时间间隔</param>
    /// <param name="executeCount">执行次数</param>
    /// <param name="finishCallback">完成回调</param>
    /// <param name="immediatelyExcute">立即执行一次</param>
	public static void AddJob(Action job, EJobIntervalType intervalType = EJobIntervalType.ByFrame, int interval = -1, int executeCount = 1, Action finishCallback = null, bool immediatelyExcute = false)
    {
        // ByTime intervals are milliseconds, since Update subtracts real milliseconds.
        if (interval <= 0) //防止搞错
        {
            //不填interval时,按帧为下一帧,按时间为1秒
            if (intervalType == EJobIntervalType.ByFrame)
            {
                interval = 1;
            }
            else
            {
                interval = 1000;
            }
        }
        // A count of 0 passes this check and is never decremented by Update, so such a job repeats
        // until removed.
        if (executeCount < -1)
        {
            executeCount = -1; //小于-1的按-1处理,意味着无限次
        }
        // immediatelyExcute sets LeftInterval to 0, so the job runs on its first tick instead of
        // after one interval. Adding the same Action again replaces the earlier job with fresh
        // counts when the queue is applied.
        JobData jobData = new JobData()
        {
            JobAction = job,
            JobIntervalType = intervalType,
            Interval = interval,
            LeftExecuteCount = executeCount,
            LeftInterval = immediatelyExcute ? 0 : interval,
            FinishCallback = finishCallback,
        };
        _tempJobToAddList.Add(jobData);
    }

    /// <summary>
    /// 移除任务
    /// </summary>
    /// <param name="job"></param>
    public static void RemoveJob(Action job)
    {
        // Removals are applied before additions in the same Update, so AddJob then RemoveJob of
        // one Action in one frame still leaves the job registered.
        _tempJobToRemoveList.Add(job);
    }

    //在JobAction内部调用,标记当前正在执行的Job为删除,不会执行完成CallBack
    public static void RemoveCurrentJob()
    {
        if (_curExecuteJobData != null)
        {
            // The flag is read after the count is handled, so if this run was also the last
            // counted one the finish callback still runs.
            _curExecuteJobData.RemoveFlag = true;
        }
        else
        {
            TKLog.LogError("RemoveCurrentJob Error");
        }
    }

    /// <summary>
    /// 清除所有任务
    /// </summary>
    public static void Clear()
    {
        // Applied after the queued adds, so jobs added earlier in the same frame are dropped too.
        _clearFlag = true;

    }
    #endregion

    private int _lastRealTime;

    #region MONO部分

    private void Start()
    {
        _lastRealTime = (int)(Time.realtimeSinceStartup * 1000);
    }
    private void Update()
    {
        // Real-time milliseconds, so Time.timeScale does not slow ByTime jobs.
        int currRealTime = (int)(Time.realtimeSinceStartup * 1000);
        int realDeltaTime = currRealTime - _lastRealTime;

        //时钟逻辑
        Dictionary<Action, JobData>.Enumerator enumerator = _jobDict.GetEnumerator();

        while (enumerator.MoveNext())
        {
            var kvp = enumerator.Current;
            //处理每个job
            JobData jobData = kvp.Value;
            if (jobData.JobIntervalType == EJobIntervalType.ByFrame)
            {
                jobData.LeftInterval -= 1;
            }
            else
            {
                jobData.LeftInterval -= realDeltaTime;
            }

            // Example: interval 100 with 100 left and a 250 ms frame goes to -150 and runs, -50
            // and runs, then 50 and stops, giving two runs in one frame.
            while (jobData.LeftInterval <= 0) //注意要考虑单次update内,时间特别长情况下可能会执行多次
            {

                try
                {
                    _curExecuteJobData = jobData;
                    jobData.JobAction();
                }
                catch (Exception e)
                {
                    TKLog.LogError(e.StackTrace + e.Message);
                    // The loop is not broken here; removal takes effect at the end of Update, so
                    // the job may run again in this frame's catch-up.
                    RemoveJob(jobData.JobAction);
                }
                finally
                {
                    _curExecuteJobData = null;
                }

                if (jobData.LeftExecuteCount > 0)
                {
                    jobData.LeftExecuteCount -= 1;
                    if (jobData.LeftExecuteCount <= 0)
                    {
                        RemoveJob(jobData.JobAction);
                        if (jobData.FinishCallback != null)
                        {
                            try
                            {
                                jobData.FinishCallback();
                            }
                            catch (Exception e)
                            {
                                TKLog.LogError(e.StackTrace + e.Message);
                            }
                        }
                        break; //次数执行完成,退出当前job的循环
                    }
                }

                if (jobData.RemoveFlag) //删除标志 LeftExecuteCount可能继续>0,直接RemoveJob 并break
                {
                    RemoveJob(jobData.JobAction);
                    break;
                }

                // Adding the interval instead of resetting to it carries any overshoot forward, so
                // runs stay on schedule.
                jobData.LeftInterval += jobData.Interval;
            }
        }
        //枚举期间不能修改Dictionary,所以要分离任务删除添加的逻辑
        _lastRealTime = currRealTime;
        if (_tempJobToRemoveList.Count > 0)
        {
            for (int i = 0; i < _tempJobToRemoveList.Count; i++)
            {
                if (_jobDict.ContainsKey(_tempJobToRemoveList[i]))
                {
                    _jobDict.Remove(_tempJobToRemoveList[i]);
                }
            }
            _tempJobToRemoveList.Clear();
        }
        if (_tempJobToAddList.Count > 0)
        {
            for (int i = 0; i < _tempJobToAddList.Count; i++)
            {
                JobData job = _tempJobToAddList[i];
                if (_jobDict.ContainsKey(job.JobAction))//如果存在则替换
                {
                    _jobDict[job.JobAction] = job;
                }
                else
                {
                    _jobDict.Add(job.JobAction, job);
                }
            }
            _tempJobToAddList.Clear();
        }
        //处理清理逻辑,放在所有删除之后,用于解决全部删除的问题
        if (_clearFlag)
        {
            _clearFlag = false;
            _jobDict.Clear();
            _tempJobToAddList.Clear();
            _tempJobToRemoveList.Clear();
        }

    }

    #endregion
}
