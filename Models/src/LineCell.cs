/*
 * Models one pooled board cell with a sync id, owner, define and card names, HP, a LineCellState
 * bit mask and a position, and raises events when these change. Create rents a cell from the
 * shared object pool with the row, column and id that DoInit, the pool's init hook, takes. Destroy
 * hands it back, and DoDestroy, the destroy hook, cancels any pending unfreeze and raises
 * OnDispose. Injure and the timed Freeze change state only through the State setter, so listeners
 * see each transition. Flags such as CanBeAttacked and Choosable are read straight from the state
 * bits.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Models.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Models
{    
    [Poolable]
    [MessagePackObject]    
    public class LineCell : IClientSyncLineCell
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event Action<ILineCell> OnDispose;
        /// <summary>
        /// OnBeforePositionChanged and OnAfterPositionChanged fire only through
        /// DoBeforeChangePosition and DoAfterChangePosition. The LinePoint setter raises only
        /// OnPositionChanged.
        /// </summary>
        public event Action<ILineCell, LinePoint> OnBeforePositionChanged;
        public event Action<ILineCell, LinePoint, LinePoint> OnPositionChanged;
        public event Action<ILineCell, LinePoint> OnAfterPositionChanged;
        public event Action<ILineCell, LineCellState, LineCellState> OnStateChanged;
        public event Action<ILineCell, LineCellState, LineCellState> OnStateAfterChanged;
        public event Action<ILineCell, int, int> OnHPChanged;
        public event Action<ILineCell, int> OnAfterDamage;
        public event Action<ILineCell, string> OnCardDefineChanged;
        /// <summary>
        /// The three connect events fire only from the Notify methods below, which pass the
        /// operator id through unchanged.
        /// </summary>
        public event Action<ILineCell, int> OnBeforeConnect;
        public event Action<ILineCell, ILineCell, int> OnConnect;
        public event Action<ILineCell, int> OnAfterConnect;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [ClientSyncMember]
        [Key(1)]
        public int UserId { get; set; }

        [ClientSyncMember]
        [Key(2)]
        public string DefineName { get; set; }

        private string _cardDefineName;
        [ClientSyncMember]
        [Key(3)]
        public string CardDefineName               
        {
            get
            {                
                return _cardDefineName;
            }
            // Fires OnCardDefineChanged only when the name differs by string value, so assigning
            // the same name, or null twice, raises nothing.
            set
            {                
                if (_cardDefineName != value)
                {
                    _cardDefineName = value;
                    OnCardDefineChanged?.Invoke(this, _cardDefineName);
                }
            }
        }
        
        [ClientSyncMember]
        [Key(4)]
        public int MaxHP { get; set; }

        int _hp;
        [ClientSyncMember]
        [Key(5)]
        public int HP
        {
            get
            {                
                return _hp;
            }                     
            // Raises OnHPChanged with old and new values, and only on a real change. HP is not
            // clamped to zero or MaxHP here.
            set
            {                
                if(_hp != value)
                {
                    int from = _hp;
                    _hp = value;
                    OnHPChanged?.Invoke(this, from, _hp);
                }
            }
        }

        LineCellState _state;
        [ClientSyncMember]
        [Key(6)]
        public LineCellState State
        {
            get
            {                
                return _state;
            }
            // OnStateChanged runs before OnStateAfterChanged, both given the old and new state,
            // and neither fires when the value is unchanged.
            set
            {                
                if(_state != value)
                {
                    var from = _state;
                    _state = value;
                    OnStateChanged?.Invoke(this, from, value);
                    OnStateAfterChanged?.Invoke(this, from, value);
                }
            }
        }

        LinePoint _linePoint;
        [Key(7)]
        public LinePoint LinePoint
        {
            get
            {                
                return _linePoint;
            }
            // Raises OnPositionChanged with the old and new point only when != reports a
            // difference.
            set
            {                
                if(_linePoint != value)
                {
                    LinePoint from = _linePoint;
                    _linePoint = value;
                    OnPositionChanged?.Invoke(this, from, _linePoint);
                }
            }
        }

        [ClientSyncMember]
        [Key(8)]
        public LineCellConnectMethod CellConnectMethod { get; set; }

        [IgnoreMember]
        public Terrain Terrain { get; set; }

        [IgnoreMember]
        public long Id => SyncId;

        [IgnoreMember]
        public bool IsDestroyable => (State & LineCellState.Destroyable) != 0;

        /// <summary>
        /// An attackable cell must be destroyable and not protected. Choosable also needs it to be
        /// unfrozen and not forbidden.
        /// </summary>
        [IgnoreMember]
        public bool CanBeAttacked => IsDestroyable && (State & LineCellState.InProtected) == 0;

        [IgnoreMember]
        public bool Choosable => ForbidChosen == false && CanBeAttacked && (State & LineCellState.Frozen) == 0;

        /// <summary>
        /// CanPenetrate overrides the IsBlock bit, so a penetrable cell never counts as a block.
        /// </summary>
        [IgnoreMember]
        public bool IsBlock => !CanPenetrate && (State & LineCellState.IsBlock) != 0;

        /// <summary>
        /// Any state with the Destroyed bit counts as empty, including the Destroyed | Moveable
        /// state Injure can leave.
        /// </summary>
        [IgnoreMember]
        public bool IsEmpty => (State & LineCellState.Destroyed) != 0;

        bool canPenetrate;
        [IgnoreMember]
        public bool CanPenetrate
        {
            get
            {                
                return canPenetrate;
            }
            set
            {                
                if(canPenetrate != value)
                {
                    canPenetrate = value;
                }
            }
        }

        bool forbidChosen;
        [IgnoreMember]
        public bool ForbidChosen
        {
            get
            {                
                return forbidChosen;
            }
            set
            {                
                if(forbidChosen != value)
                {
                    forbidChosen = value;
                }
            }
        }

        [IgnoreMember]
        public bool CustomCard { get; set; }

        [IgnoreMember]
        public int PveScoreValue { get; set; }

        [IgnoreMember]
        public bool IsMoveable => (State & LineCellState.Moveable) != 0;

        [IgnoreMember]
        public bool IsReservedPos { get; set; } = false;
        [IgnoreMember]
        public bool FallDownBlock { get; set; }

        /// <summary>
        /// A new cell starts empty, in the Destroyed state.
        /// </summary>
        public LineCell()
        {
            State = LineCellState.Destroyed;
        }

        public void DoBeforeChangePosition(LinePoint to)
        {
            OnBeforePositionChanged?.Invoke(this, to);
        }

        public void DoAfterChangePosition(LinePoint from)
        {
            OnAfterPositionChanged?.Invoke(this, from);
        }

        /// <summary>
        /// Damage lands when the cell can be attacked, when force is set on a destroyable cell, or
        /// always with anyState. At 0 HP or below, State is replaced by Destroyed, keeping only the
        /// Moveable bit, so Frozen and other bits drop. Otherwise OnAfterDamage fires. For example,
        /// HP 2 and damage 3 on a Moveable cell gives HP -1 and State Destroyed | Moveable.
        /// </summary>
        public LineCellState Injure(int damage = 1, bool force = false, bool anyState = false)
        {
            bool injure = anyState || (force && IsDestroyable);
            if (CanBeAttacked || injure)
            {
                // The HP event fires before any state event below.
                HP -= damage;
                if (HP <= 0)
                {
                    LineCellState s = LineCellState.Destroyed;
                    if (IsMoveable)
                    {
                        s |= LineCellState.Moveable;
                    }
                    State = s;                    
                }
                else
                {
                    OnAfterDamage?.Invoke(this, damage);
                }
            }            
            return State;
        }

        private void Freeze()
        {
            State |= LineCellState.Frozen;
        }

        private void Unfreeze()
        {
            State &= ~LineCellState.Frozen;
        }

        private ITimer _unfreezeTimer;
        /// <summary>
        /// Sets the Frozen bit at once and starts a Unity timer with the given interval, whose tick
        /// clears it.
        /// </summary>
        public void Freeze(in int duration)
        {
            Freeze();
            // A pending unfreeze from an earlier call gives way to this one.
            _unfreezeTimer?.Destroy();
            _unfreezeTimer = TimerFactory.Instance.Create(TimerType.Unity);
            _unfreezeTimer.Interval = duration;
            _unfreezeTimer.OnTick += OnUnfreeze;
            _unfreezeTimer.Active = true;
        }

        /// <summary>
        /// Runs once per timer: it stops, unsubscribes and destroys the timer, then clears the
        /// field so a later Freeze starts fresh. It then clears only the Frozen bit and leaves
        /// other state bits as they are.
        /// </summary>
        private void OnUnfreeze(ITimer timer)
        {
            timer.Active = false;
            timer.OnTick -= OnUnfreeze;
            timer.Destroy();
            _unfreezeTimer = null;
            Unfreeze();
        }

        public void NotifyBeforeConnect(int operatorId)
        {            
            OnBeforeConnect?.Invoke(this, operatorId);
        }

        public void NotifyConnect(ILineCell other,  int operatorId)
        {                        
            OnConnect?.Invoke(this, other, operatorId);
        }

        public void NotifyAfterConnect(int operatorId)
        {            
            OnAfterConnect?.Invoke(this, operatorId);
            
        }

        /// <summary>
        /// Resets a rented cell to an empty cell at the given row and column with a new sync id.
        /// Setters fire their events to any listeners still subscribed. MaxHP, HP,
        /// CellConnectMethod, CustomCard, PveScoreValue and FallDownBlock are not touched here.
        /// </summary>
        [PoolableInit]
        public void DoInit(int row, int col, long id)
        {
            SyncId = id;
            LinePoint = new LinePoint
            {
                Row = row,
                Col = col,
            };
            State = LineCellState.Destroyed;
            Terrain = Terrain.Empty;
            DefineName = null;
            CardDefineName = null;
            ForbidChosen = false;
            CanPenetrate = false;
            IsReservedPos = false;
        }

        /// <summary>
        /// Stops and releases a pending unfreeze timer without clearing the Frozen bit, then raises
        /// OnDispose. The State reset in DoInit clears Frozen when the cell is reused.
        /// </summary>
        [PoolableDestroy]
        public void DoDestroy()
        {
            if (_unfreezeTimer != null)
            {
                _unfreezeTimer.Active = false;
                _unfreezeTimer.OnTick -= OnUnfreeze;
                _unfreezeTimer.Destroy();
                _unfreezeTimer = null;
            }
            OnDispose?.Invoke(this);
        }

        /// <summary>
        /// Rents from the shared object pool, passing row, col and id in the order DoInit takes
        /// them.
        /// </summary>
        public static LineCell Create(int row, int col, long id)
        {
            return Singleton<ObjectPool>.Instance.Rent<LineCell, int, int, long>(row, col, id);
        }

        /// <summary>
        /// Hands this cell back to the shared object pool.
        /// </summary>
        public void Destroy()
        {
            Singleton<ObjectPool>.Instance.Return(this);
        }

        /// <summary>
        /// Dispatches on the runtime type. A full ILineCell gets the cell overload's fields, while
        /// any other ILineCellData, such as LineCellConfig, gets only DefineName.
        /// </summary>
        public void CopyPropertiesTo(ILineCellData dst)
        {
            if(dst is ILineCell cell)
            {
                CopyPropertiesTo(cell);
            }
            else
            {
                dst.DefineName = DefineName;
            }
        }

        /// <summary>
        /// Copies the names, HP values and state, but not position, terrain or flags. On the
        /// target, HP events fire before state events.
        /// </summary>
        public void CopyPropertiesTo(ILineCell dst)
        {
            dst.DefineName = DefineName;
            dst.CardDefineName = CardDefineName;
            dst.MaxHP = MaxHP;
            dst.HP = HP;            
            dst.State = State;
        }

        /// <summary>
        /// Adds position, connect method, terrain and the penetrate and forbid flags on top of
        /// CopyPropertiesTo. Sync id, user id and score fields are not copied.
        /// </summary>
        public void CopyAllPropertiesTo(ILineCell dst)
        {
            CopyPropertiesTo(dst);
            dst.LinePoint = LinePoint;
            dst.CellConnectMethod = CellConnectMethod;
            dst.Terrain = Terrain;
            dst.CanPenetrate = CanPenetrate;
            dst.ForbidChosen = ForbidChosen;
        }

        /// <summary>
        /// Scales PveScoreValue by rate and rounds with Math.Round's default round-half-to-even. So
        /// 0.5 × 5 = 2.5 gives 2, while 0.5 × 7 = 3.5 gives 4.
        /// </summary>
        public int GetScoreValue(float rate)
        {
            return (int)Math.Round(rate * PveScoreValue);
        }
    }
}
