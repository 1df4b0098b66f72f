/*
 * A node of the task tree with a status and the last executor. Every state change goes through
 * Execute, which sets executor and status without checking the current status. Active is derived
 * from the order of TaskStatus. Save snapshots status, executor and children recursively for
 * trials. GetOwnerTask climbs to the level just below the root.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.ProcessRunTimeEngines;

namespace VALRELIO.Workflow.Tasks
{
    /// <summary>
    /// 任务，流程实例的根任务之下是各个单元的任务
    /// </summary>
    public class Task
    {
        #region 公共属性

        private readonly List<Task> _children = new List<Task>();

        /// <summary>
        /// 创建任务，并把它加入父任务的子任务中
        /// </summary>
        public Task(string name, Task parent)
        {
            this.Name = name;
            this.Parent = parent;
            // Joining the parent here means a new task counts at once in the parent's
            // ChildrenInActive. Duplicates are not checked.
            if (parent != null)
                parent.Children.Add(this);
        }

        public string Name { get; private set; }

        /// <summary>
        /// The enum default is Active, so a new task starts out active.
        /// </summary>
        public TaskStatus Status { get; private set; }

        /// <summary>
        /// 最后执行任务的人
        /// </summary>
        public string Executor { get; private set; }

        public Task Parent { get; private set; }

        public List<Task> Children
        {
            get
            {
                return _children;
            }
        }

        /// <summary>
        /// 推进时要去的节点名称，为空时按默认路由推进
        /// </summary>
        public string AdvanceTo { get; set; }

        /// <summary>
        /// 任务是否仍然活动
        /// </summary>
        public bool Active
        {
            get
            {
                // Relies on declaration order: Active, Trans, Pause and Play are active, while
                // Finish, Advance, Back and Abort are ended.
                return this.Status < TaskStatus.Finish;
            }
        }

        /// <summary>
        /// 是否没有活动的子任务
        /// </summary>
        public bool ChildrenInActive
        {
            get
            {
                // Checks direct children only. With no children the result is true, so a root with
                // no units counts as having none active.
                foreach (Task child in this.Children)
                    if (child.Active)
                        return false;
                return true;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 任务已经结束时抛出异常
        /// </summary>
        public void CheckActive()
        {
            if (!this.Active)
                throw new VALRELIOProcessRunTimeEngineException("TASK_NOT_ACTIVE", this.Name, this.Status);
        }

        public void Execute(string executor, TaskStatus status)
        {
            // Both fields are overwritten without checking Active, so Execute or Preempt can give
            // an ended task an active status again.
            this.Executor = executor;
            this.Status = status;
        }

        public void Finish(string executor)
        {
            this.Execute(executor, TaskStatus.Finish);
        }

        public void Advance(string executor)
        {
            this.Execute(executor, TaskStatus.Advance);
        }

        public void Back(string executor)
        {
            this.Execute(executor, TaskStatus.Back);
        }

        public void Trans(string executor)
        {
            this.Execute(executor, TaskStatus.Trans);
        }

        /// <summary>
        /// 抢先设置任务状态
        /// </summary>
        public void Preempt(string executor, TaskStatus status)
        {
            this.Execute(executor, status);
        }

        /// <summary>
        /// 强行结束任务，withChildren时也结束仍然活动的子任务
        /// </summary>
        public void Abort(string executor, string comment, bool withChildren)
        {
            this.Apply(executor, TaskStatus.Abort, withChildren);
        }

        /// <summary>
        /// 挂起任务，withChildren时也挂起仍然活动的子任务
        /// </summary>
        public void Pause(string executor, string comment, bool withChildren)
        {
            this.Apply(executor, TaskStatus.Pause, withChildren);
        }

        /// <summary>
        /// 取得所属单元的任务：根任务之下的那个祖先，单元的任务即是它自己
        /// </summary>
        public Task GetOwnerTask()
        {
            Task result = this;
            // Trace: root R returns R, unit U under R returns U, and sub-task S under U also
            // returns U, since the loop stops once the parent has no parent.
            while (result.Parent != null && result.Parent.Parent != null)
                result = result.Parent;
            return result;
        }

        #endregion

        #region 内部方法

        private void Apply(string executor, TaskStatus status, bool withChildren)
        {
            // Children that have already ended keep their status. Active ones are changed
            // recursively down the tree.
            this.Execute(executor, status);
            if (!withChildren)
                return;
            foreach (Task child in this.Children)
                if (child.Active)
                    child.Apply(executor, status, true);
        }

        /// <summary>
        /// 保存任务及其子任务的状态，返回将其恢复原状的动作（试运行用）
        /// </summary>
        internal Action Save()
        {
            TaskStatus status = this.Status;
            string executor = this.Executor;
            // The children list is copied, so tasks added later, such as new units in a trial, are
            // removed by the restore.
            List<Task> children = new List<Task>(this.Children);
            List<Action> restores = children.ConvertAll(child => child.Save());

            return delegate
            {
                // Goes through Execute, so status and executor are restored together.
                this.Execute(executor, status);
                this.Children.Clear();
                this.Children.AddRange(children);
                restores.ForEach(restore => restore());
            };
        }

        #endregion
    }
}
