using System;
using System.ComponentModel;
using MessagePack;

namespace Models.Interface
{
    /// <summary>
    /// A live grid cell: it adds events, position, HP and state to the define data.
    /// </summary>
    public interface ILineCell : ILineCellData
    {
        #region 事件

        event Action<ILineCell, int> OnBeforeConnect;
        event Action<ILineCell, ILineCell, int> OnConnect;
        event Action<ILineCell, int> OnAfterDamage;
        event Action<ILineCell, int> OnAfterConnect;

        event Action<ILineCell, LinePoint> OnAfterPositionChanged;
        event Action<ILineCell, LinePoint> OnBeforePositionChanged;
        event Action<ILineCell, string> OnCardDefineChanged;
        
        event Action<ILineCell> OnDispose;
        event Action<ILineCell, int, int> OnHPChanged;
        event Action<ILineCell, LinePoint, LinePoint> OnPositionChanged;

        event Action<ILineCell, LineCellState, LineCellState> OnStateChanged;

        event Action<ILineCell, LineCellState, LineCellState> OnStateAfterChanged;

        /// <summary>
        /// Declared here directly because ILineCell does not inherit INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;

        #endregion 事件

        /// <summary>
        ///     ID
        /// </summary>
        long Id { get; }
        /// <summary>
        /// 方块之间的连接方式
        /// </summary>
        /// <returns></returns>
        LineCellConnectMethod CellConnectMethod { get; set; }

        /// <summary>
        ///     自定义Card
        /// </summary>
        bool CustomCard { get; set; }

        /// <summary>
        ///     所在坐标
        /// </summary>
        LinePoint LinePoint { get; set; }

        /// <summary>
        ///     卡牌定义
        /// </summary>
        string CardDefineName { get; set; }

        /// <summary>
        ///     最大血量
        /// </summary>
        int MaxHP { get; set; }

        /// <summary>
        ///     血量
        /// </summary>
        int HP { get; set; }

        /// <summary>
        ///     当前状态
        /// </summary>
        LineCellState State { get; set; }

        /// <summary>
        ///     对应的地形
        /// </summary>
        Terrain Terrain { get; set; }

        /// <summary>
        ///     可穿透的
        /// </summary>
        bool CanPenetrate { get; set; }

        /// <summary>
        ///     禁止被选中
        /// </summary>
        bool ForbidChosen { get; set; }

        /// <summary>
        ///     Pve单位分数
        /// </summary>
        int PveScoreValue { get; set; }

        /// <summary>
        ///     可移动的
        /// </summary>
        bool IsMoveable { get; }

        /// <summary>
        ///     可选择变换路径的
        /// </summary>
        bool Choosable { get; }

        /// <summary>
        ///     是否阻碍
        /// </summary>
        bool IsBlock { get; }

        /// <summary>
        ///     可破坏的
        /// </summary>
        bool IsDestroyable { get; }

        /// <summary>
        ///     可攻击的
        /// </summary>
        bool CanBeAttacked { get; }

        /// <summary>
        ///     是否空白
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        ///  是否保留位置
        /// </summary>
        bool IsReservedPos { get; set; }

        /// <summary>
        ///     是否属于浮空块:
        ///     顶部无底部无
        ///     既不能有与当前一样的块构成消除，也不能下落
        /// </summary>
        bool FallDownBlock { get; set; }

        /// <summary>
        ///     复制到Dst中
        /// </summary>
        /// <param name="dst"></param>
        void CopyPropertiesTo(ILineCell dst);

        /// <summary>
        /// ILineCellData also declares CopyPropertiesTo(ILineCellData); when called through
        /// ILineCell with an ILineCell argument, the ILineCell overload is chosen.
        /// </summary>
        void CopyAllPropertiesTo(ILineCell dst);
        /// <summary>
        ///  销毁自动消耗
        /// </summary>
        void Destroy();

        /// <summary>
        /// DoAfterChangePosition receives the previous point, and DoBeforeChangePosition receives
        /// the target point.
        /// </summary>
        void DoAfterChangePosition(LinePoint from);

        void DoBeforeChangePosition(LinePoint to);

        void DoDestroy();

        /// <summary>
        /// Id has no setter on this interface, so DoInit is the only way it offers to give a cell
        /// its id.
        /// </summary>
        void DoInit(int row, int col, long id);

        /// <summary>
        ///     注入伤害
        /// </summary>
        /// <param name="damage">伤害数值</param>
        /// <param name="force">强制伤害，无视状态</param>
        /// <param name="anyState">任意状态伤害</param>
        /// <returns></returns>
        LineCellState Injure(int damage = 1, bool force = false, bool anyState = false);

        /// <summary>
        /// The duration is passed by in, read-only, so Freeze cannot change the caller's value.
        /// </summary>
        void Freeze(in int duration);

        /// <summary>
        /// The before, connect and after calls mirror OnBeforeConnect, OnConnect and
        /// OnAfterConnect, and each carries the int operator id.
        /// </summary>
        void NotifyBeforeConnect(int operatorId);

        void NotifyConnect(ILineCell other, int operatorId);

        void NotifyAfterConnect(int operatorId);
        /// <summary>
        /// The rate is a float but the result is an int.
        /// </summary>
        int GetScoreValue(float rate);
    }
}
