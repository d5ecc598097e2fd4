/*
 * Runs the client side of one match. Start registers handlers for fight network messages and
 * creates a grid synchronizer. DoRestoreSyncData then loads the server snapshot of state, player
 * contexts, line grids and skills, and wires their change events; Stop removes those
 * subscriptions, destroys the skills and clears every collection. Incoming messages update
 * StateId, the state deadline and the skill tables, and are raised again as this controller's
 * events. When the client's advance-present setting is on, the local player's grid is cloned into
 * a front buffer that local connects change at once; real-cell property changes are copied onto
 * it, and a failed connect response copies the real cells back. Start must run before
 * DoRestoreSyncData, because the synchronizer it uses is only created in Start.
 */
using Common;
using Models;
using Models.Interface;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using AppCore.PropsSkills;
using AppCore.Utility;

namespace AppCore.Controllers {

/// <summary>
/// Subclasses customise behaviour through the protected Do* hooks, which this class calls at fixed
/// points: DoStart at the end of Start, DoStop at the start of Stop, DoReady just before OnReady,
/// plus the state, stalemate and cell-count hooks.
/// </summary>
public abstract class BaseFightController : IFightController {

  /// <summary>
  /// Every collection starts empty and is only filled by DoRestoreSyncData or by the skill add
  /// callback.
  /// </summary>
  protected BaseFightController( Map map) {
    this.Map = map;
    this.Contexts      = new Dictionary<int, IFightContext>();
    this.LineGrids     = new SortedList<int, IClientSyncLineGrid>();
    this.Skills        = new SortedList<long, BasePropsSkill>();
    this.MyPropsSkills = new SortedList<long, BasePropsSkill>();
    this.Awards        = new List<DropResult>();
    this.CompletedBattlePlayers = new List<IFightContext>();
  }

  /// <summary>
  /// When true, a detected stalemate on the local grid does not send ReportStalemateMsg, though
  /// DoDetectedMyGridIsStalemate still runs; only subclasses can set it.
  /// </summary>
  protected bool _systemAutoChongLie;
  /// <summary>
  /// Guards Start and Stop so a second call of either does nothing until the other has run.
  /// </summary>
  bool _started;

  public          event Action< IFightController>             OnReady;
  public          event Action< IFightController, int    >   OnQuit;
  public          event Action< IFightController, int, int>   OnNotifyStateChanged;
  public          event Action< IFightController, long   >    OnNotifyStateDurationChanged;
  public          event Action< IFightController, int    >    OnConnectLineCell;
  public          event Action< IFightController, int, int, List<LinePoint>, ILineCell, ILineCell> OnNotifyConnectLineCell;
  public          event Action< IFightController, int, BasePropsSkill > OnFirePropsSkillRsp;
  public          event Action< IFightController, BasePropsSkill      > OnNotifySkillAdded;
  public          event Action< IFightController, BasePropsSkill      > OnNotifySkillRemoved;
  public          event Action< IFightController, BasePropsSkill, IFightContext, IFightContext> OnNotifyFireSkill;
  public          event Action< IFightController, IFightContext>       OnPlayerCompleteBattle;
  /// <summary>
  /// Subclasses must declare this event; nothing in this class raises it.
  /// </summary>
  public abstract event Action< IFightController                      > OnNotifyNoAnyCellCanConnect;
  public          event Action< IFightController, NotifyLineCellsDestroyedMsg> OnNotifyLineCellsDestroyed;

  /// <summary>
  /// Stored as an absolute deadline so reads count down on their own: setting 5000 and reading 2 s
  /// later gives about 3000, and after 5 s the Math.Max clamp returns 0 instead of a negative
  /// value.
  /// </summary>
  public long  RemainingTime {
    get => Math.Max((long)(_curStateDeadline - DateTime.Now).TotalMilliseconds, 0);
    protected set => this._curStateDeadline = DateTime.Now.AddMilliseconds( value);
  }  DateTime _curStateDeadline ;

  public Map Map { get; }
  public int StateId { get; private set; }
  public    IFightContext                   MyContext             { get; private set; }
  public    ILineGrid                   MyLineGrid            { get; private set; }
  public    ILineGrid                   MyLineGridFrontBuff   { get; private set; }
  public    SortedList<long, BasePropsSkill>  MyPropsSkills      { get; }
  public    LineGridFileDefine          LineGridFileDefine    { get; private set; }
  /// <summary>
  /// Held in milliseconds; DoRestoreSyncData multiplies the synced value by 1000.
  /// </summary>
  public    long                        SeriousBattleStateDuration { get; private set; }

  public List<IFightContext> CompletedBattlePlayers { get; private set;}

  /// <summary>
  /// Returns null while no player is listed, otherwise the earliest entry in the list.
  /// </summary>
  public IFightContext FirstCompletedBattlePlayer {
    get {
      if( this.CompletedBattlePlayers.Count <= 0) {
        return null;
      }
      return this.CompletedBattlePlayers[ 0];
    }
  }

  public    Dictionary<int, IFightContext>       Contexts  {get;}
  /// <summary>
  /// Keyed by union; Skills and MyPropsSkills are keyed by the skill's sync or entity id, matching
  /// the ids carried by the fire-skill messages.
  /// </summary>
  public    SortedList<int, IClientSyncLineGrid> LineGrids { get; }
  public    SortedList<long, BasePropsSkill>     Skills    { get; private set;}
  public    List<DropResult>                    Awards    { get; private set;}

  public FightResult Result { get; private set; }

  TerrainContrller    TerrainCtrller { get; } = new TerrainContrller();
  LineGridSynchronizer LineGridSynchronizer {get; set;}

  protected virtual void DoStart() {
  }

  protected virtual void DoReady() {
  }

  protected virtual void DoStop() {
  }

  protected virtual void DoStateChangedMsg( int oldStateId, in NotifyStateChangedMsg msg) {
  }

  protected virtual void DoDetectedMyGridIsStalemate() {
  }

  protected virtual void DoOnDestroyableCellCountChanged( ILineGrid lineGrid, int count) {
  }

  /// <summary>
  /// Registers one handler per fight message type; Stop unregisters the same set, so a type added
  /// here must also be removed there.
  /// </summary>
  public void Start() {
    if( this._started) {
      return ;
    }

    this._started = true;

    NetClientServiceManager.Instance.RegisterHandler<NotifyEnterFightMsg>( this.HandleNotifyEnterFightMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyLeaveFightMsg>( this.HandleNotifyLeaveFightMsg);
    NetClientServiceManager.Instance.RegisterHandler<QuitFightRspMsg>( this.HandleQuitFightRspMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyStateChangedMsg>( this.HandleNotifyStateChangedMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyStateDurationChangedMsg>( this.HandleNotifyStateDurationChangedMsg);
    NetClientServiceManager.Instance.RegisterHandler<ConnectLineCellRspMsg>( this.HandleConnectLineCellRspMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyConnectLineCellMsg>( this.HandleNotifyConnectLineCellMsg);
    NetClientServiceManager.Instance.RegisterHandler<FireSkillRspMsg>( this.HandleFireSkillRspMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyFireSkillMsg>( this.HandleNotifyFireSkillMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyFireSkillToPlayerMsg>( this.HandleNotifyFireSkillToPlayerMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyFireSkillToCellMsg>( this.HandleNotifyFireSkillToCellMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyFireSkillToCellsMsg>( this.HandleNotifyFireSkillToCellsMsg);
    NetClientServiceManager.Instance.RegisterHandler<NotifyLineCellsDestroyedMsg>( this.HandleNotifyLineCellsDestroyedMsg);

    // Created here rather than in the constructor, so DoRestoreSyncData and Stop both depend on
    // Start having run first.
    this.LineGridSynchronizer = new LineGridSynchronizer();
    this.LineGridSynchronizer.Init();

    this.DoStart();
  }

  /// <summary>
  /// Subscribed only for cells of the local player's grid when advance present is on, so the front
  /// buffer follows every confirmed change of the real cell with the same id.
  /// </summary>
  void Data_PropertyChanged( object sender, PropertyChangedEventArgs e) {
    if( this.MyLineGridFrontBuff == null) {
      return ;
    }
    
    var selfCell = (ILineCell)sender;
    var frontCell = this.MyLineGridFrontBuff.GetCell( selfCell.Id);
    selfCell.CopyAllPropertiesTo( frontCell);
  }

  /// <summary>
  /// DoStop runs first, while contexts, grids and skills are still populated, so a subclass can
  /// still read them.
  /// </summary>
  public void Stop() {
    if( this._started == false) {
      return ;
    }

    this._started = false;
    this.DoStop();

    foreach( var (union, selfLineGrid) in LineGrids) {
      selfLineGrid.OnDestroyableCellCountChanged -= OnDestroyableCellCountChanged;
      selfLineGrid.OnTerrainOverlay              -= this.TerrainCtrller.OnTerrainOverlay;
      selfLineGrid.OnTerrainBackout              -= this.TerrainCtrller.OnTerrainBackout;
      selfLineGrid.OnCellExchangePos             -= this.TerrainCtrller.OnCellExchangePos;
      selfLineGrid.OnCellsExchangePos            -= this.TerrainCtrller.OnCellsExchangePos;
      this.LineGridSynchronizer.RemoveLineGrid( selfLineGrid);

      foreach( var cell in selfLineGrid) {
        cell.OnStateChanged -= selfLineGrid.OnCellStateChanged;

        ClientSyncManager.Instance.RemoveSyncObject( cell);
        // Mirrors the subscription condition in DoRestoreSyncData, so handlers are removed only
        // from cells that received them.
        if( LiveController.Instance.ClientConfig.EnabledAdvancePresent &&
            this.MyContext.Union == union) {
          cell.PropertyChanged -= this.Data_PropertyChanged;
        }
      }
    }

    if( LiveController.Instance.ClientConfig.EnabledAdvancePresent && this.MyLineGridFrontBuff != null) {
      this.MyLineGridFrontBuff.OnTerrainOverlay    -= this.TerrainCtrller.OnTerrainOverlay;
      this.MyLineGridFrontBuff.OnTerrainBackout    -= this.TerrainCtrller.OnTerrainBackout;
      this.MyLineGridFrontBuff.OnCellExchangePos   -= this.TerrainCtrller.OnCellExchangePos;
      this.MyLineGridFrontBuff.OnCellsExchangePos  -= this.TerrainCtrller.OnCellsExchangePos;
    }

    foreach( var selfContext in this.Contexts.Values) {
      selfContext.PropsSkillsStatus.OnAdd    -= this.OnAddSkill;
      selfContext.PropsSkillsStatus.OnRemove -= this.OnRemoveSkill;

      ClientSyncManager.Instance.RemoveSyncObject( selfContext);
    }

    // Skills are destroyed before the table is cleared, since the cleared table would leave no way
    // to reach them.
    foreach( var (_, skill) in this.Skills) {
      skill.Destroy();
    }

    this.TerrainCtrller.Uninit();
    // The front buffer is detached from the synchronizer before UnInit and before the buffer
    // itself is destroyed below.
    this.LineGridSynchronizer.SetFrontBuffGrid( null);
    this.LineGridSynchronizer.UnInit();
    this.Contexts.Clear();
    this.LineGrids.Clear();
    this.Skills.Clear();
    this.MyPropsSkills.Clear();
    this.Awards.Clear();
    if( LiveController.Instance.ClientConfig.EnabledAdvancePresent && this.MyLineGridFrontBuff != null) {
      this.MyLineGridFrontBuff.Destroy();
    }

    NetClientServiceManager.Instance.UnregisterHandler<NotifyEnterFightMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyLeaveFightMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyStateChangedMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyStateDurationChangedMsg>();

    NetClientServiceManager.Instance.UnregisterHandler<QuitFightRspMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<ConnectLineCellRspMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyConnectLineCellMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<FireSkillRspMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyFireSkillMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyFireSkillToPlayerMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyFireSkillToCellMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyFireSkillToCellsMsg>();
    NetClientServiceManager.Instance.UnregisterHandler<NotifyLineCellsDestroyedMsg>();
  }

  /// <summary>
  /// Success only means the message was handed to the network layer; the server's reaction arrives
  /// later as state messages.
  /// </summary>
  public int ReportReady() {
    var msg = new ReportReadyMsg();
    if( !NetClientServiceManager.Instance.Send( ref msg)) {
      return ErrorCode.NotConnected;
    }

    return ErrorCode.Success;
  }

  public int ReportStandby() {
    var msg = new ReportStandbyMsg();
    if( !NetClientServiceManager.Instance.Send( ref msg)) {
      return ErrorCode.NotConnected;
    }

    return ErrorCode.Success;
  }

  /// <summary>
  /// The outcome comes back asynchronously through HandleQuitFightRspMsg and the OnQuit event.
  /// </summary>
  public int Quit() {
    var msg = new QuitFightReqMsg();
    if( !NetClientServiceManager.Instance.Send( ref msg)) {
      return ErrorCode.NotConnected;
    }

    return ErrorCode.Success;
  }

  /// <summary>
  /// Always sends the request; with advance present on for both the client and the start cell's
  /// define, it also predicts the result on the front buffer. If LinkChecker finds a path, both
  /// cells take 1 injury and the buffer connects them; on success OnConnectLineCell and
  /// OnNotifyConnectLineCell fire at once with the local path. The server's matching notification
  /// for this player is then suppressed, and a failed response rolls the two cells back. The return
  /// value is Success whenever the send worked, whether or not a prediction was made.
  /// </summary>
  public int ConnectLineCell( ILineCell startCell,  ILineCell endCell) {
    var msg = new ConnectLineCellReqMsg() {
      StartCellId = startCell.Id,
      EndCellId   = endCell.Id
    };
    if( !NetClientServiceManager.Instance.Send( ref msg)) {
      return ErrorCode.NotConnected;
    }

    var ret = ErrorCode.Success;
    if( LiveController.Instance.ClientConfig.EnabledAdvancePresent &&
        DefineManager.Instance.GetDefine<LineCellDefine>( startCell.DefineName).EnabledAdvancePresent) {
      // The path list comes from a pool and goes back in the finally block, so event listeners
      // must not keep a reference to it after the invoke returns.
      var path = ListPool<LinePoint>.Instance.Rent();
      try {
        var mapIns = this.MyLineGridFrontBuff;
        var startPoint = startCell.LinePoint;
        var endPoint = endCell.LinePoint;
        if( LinkChecker.Check( ref mapIns, ref startPoint, ref endPoint, path)) {
          startCell.Injure( 1);
          endCell.Injure( 1);
          if( this.MyLineGridFrontBuff.ConnectLineCells( PlayerManager.MyUserId, startCell, endCell)) {
            this.OnConnectLineCell?.Invoke( this, ErrorCode.Success);
            this.OnNotifyConnectLineCell?.Invoke( this, this.MyContext.Union, this.MyContext.UserId, path, startCell, endCell);
          }
        }
      } finally {
        ListPool<LinePoint>.Instance.Return( path);
      }
    }
    return ret;
  }

  /// <summary>
  /// Loads the server snapshot and wires events; it raises OnReady at the end, so listeners may
  /// read every table once it fires.
  /// </summary>
  protected void DoRestoreSyncData( IFightSyncData fightSyncData) {
    this.StateId                   = fightSyncData.StateId;
    // Converts to milliseconds, for example 90 becomes 90000.
    this.SeriousBattleStateDuration = fightSyncData.SeriousBattleStateDuration * 1000;
    this.RemainingTime             = fightSyncData.RemainingTime;

    this.LineGridFileDefine = DefineManager.Instance.GetDefine<LineGridFileDefine>( fightSyncData.LineGridName);
    var mapConfig = ConfigManager.Instance.Create<LineGridConfig>( fightSyncData.LineGridName);
    this.TerrainCtrller.Init( mapConfig);

    // One captured time is the base for every silence deadline, so players silenced for equal
    // durations expire together.
    var nowTime = DateTime.Now;
    foreach( var fightContext in fightSyncData.FightContexts) {
      if( fightContext.SilenceDurationMs > 0) {
        fightContext.SilenceDeadline = nowTime.AddMilliseconds( fightContext.SilenceDurationMs);
      }

      // Dictionary.Add throws if the snapshot repeats a user id.
      this.Contexts.Add( fightContext.UserId, fightContext);
      if( PlayerManager.MyUserId == fightContext.UserId) {
        this.MyContext = fightContext;
      }
    }

    foreach( var (union, lineGrid) in fightSyncData.LineGrids) {
      lineGrid.OnTerrainOverlay              += this.TerrainCtrller.OnTerrainOverlay;
      lineGrid.OnTerrainBackout              += this.TerrainCtrller.OnTerrainBackout;
      lineGrid.OnCellExchangePos             += this.TerrainCtrller.OnCellExchangePos;
      lineGrid.OnCellsExchangePos            += this.TerrainCtrller.OnCellsExchangePos;
      this.TerrainCtrller.AddTerrainOnGrid( lineGrid);

      this.LineGridSynchronizer.AddLineGrid( lineGrid);
      foreach ( var cell in lineGrid) {
        cell.OnStateChanged += lineGrid.OnCellStateChanged;

        ClientSyncManager.Instance.AddSyncObject( cell);
      }

      lineGrid.OnDestroyableCellCountChanged += this.OnDestroyableCellCountChanged;

      // Relies on MyContext, set in the loop above, so the snapshot must contain the local
      // player's context.
      if( MyContext.Union == union) {
        this.MyLineGrid = lineGrid;
        if( LiveController.Instance.ClientConfig.EnabledAdvancePresent) {
          foreach( var cell in lineGrid) {
            cell.PropertyChanged += this.Data_PropertyChanged;
          }

          // 己方战场的死兔多备份一个给前端使用
          this.MyLineGridFrontBuff = this.MyLineGrid.Clone();
          // The clone gets its own terrain subscriptions and terrain registration, so terrain
          // changes apply to the front buffer as well as to the real grid.
          this.LineGridSynchronizer.SetFrontBuffGrid( this.MyLineGridFrontBuff);
          this.MyLineGridFrontBuff.OnTerrainOverlay              += this.TerrainCtrller.OnTerrainOverlay;
          this.MyLineGridFrontBuff.OnTerrainBackout              += this.TerrainCtrller.OnTerrainBackout;
          this.MyLineGridFrontBuff.OnCellExchangePos             += this.TerrainCtrller.OnCellExchangePos;
          this.MyLineGridFrontBuff.OnCellsExchangePos            += this.TerrainCtrller.OnCellsExchangePos;
          this.TerrainCtrller.AddTerrainOnGrid( this.MyLineGridFrontBuff);
        }
      }

      this.LineGrids.Add( union, lineGrid);
    }

    // Skills already present in the snapshot are built here before OnAdd is subscribed, so the add
    // callback does not create them a second time.
    foreach( var context in this.Contexts.Values) {
      ClientSyncManager.Instance.AddSyncObject( context);
      foreach( var (_, skillStatus) in context.PropsSkillsStatus) {
        var skill = BasePropsSkill.Create( skillStatus.DefineName, skillStatus.EntityId, skillStatus, this);
        this.Skills.Add( skill.SkillData.SyncId, skill);

        if( context.UserId == PlayerManager.MyUserId) {
          this.MyPropsSkills.Add( skill.SkillData.SyncId, skill);
        }
      }

      context.PropsSkillsStatus.OnAdd    += this.OnAddSkill;
      context.PropsSkillsStatus.OnRemove += this.OnRemoveSkill;
    }

    // DoReady runs before OnReady so subclass state is complete before outside listeners react.
    this.DoReady();
    this.OnReady?.Invoke( this);
  }

  /// <summary>
  /// Called when a skill status is added after the snapshot; Skills.Add throws if a skill with the
  /// same sync id is already present.
  /// </summary>
  void OnAddSkill( ILongKeySyncDictionary dic, long id, object skillItem) {
    var skillStatus = (PropsSkillStatus)skillItem;
    var skill = BasePropsSkill.Create( skillStatus.DefineName, skillStatus.EntityId, skillStatus, this);
    this.Skills.Add( skill.SkillData.SyncId, skill);

    if( skillStatus.UserId == PlayerManager.MyUserId) {
      this.MyPropsSkills.Add( skill.Id, skill);
    }

    this.OnNotifySkillAdded?.Invoke( this, skill);
  }

  /// <summary>
  /// Listeners get OnNotifySkillRemoved before Destroy runs, so they can still read the skill.
  /// </summary>
  void OnRemoveSkill( ILongKeySyncDictionary dic, long id, object skillItem) {
    if( ((PropsSkillStatus)skillItem).UserId == PlayerManager.MyUserId) {
      this.MyPropsSkills.Remove( id);
    }

    if( this.Skills.TryGetValue( id, out var skill)) {
      this.Skills.Remove( id);
      this.OnNotifySkillRemoved?.Invoke( this, skill);
      skill.Destroy();
    }
  }

  /// <summary>
  /// The subclass hook sees every grid's count change. The stalemate check applies only to the
  /// local grid when the count is positive and even: 4 goes on to IsStalemate, while 3 or 0 stops
  /// here. The report's send result is ignored.
  /// </summary>
  protected void OnDestroyableCellCountChanged( ILineGrid lineGrid, int count) {
    this.DoOnDestroyableCellCountChanged( lineGrid, count);

    if (this.MyLineGrid == null) {
      return;
    }

    if ( this.MyLineGrid.Id == lineGrid.Id && count > 0 && (count & 1) == 0 && lineGrid.IsStalemate()) {
      // 检测到进入僵局状态
      if ( !this._systemAutoChongLie) {
        var msg = new ReportStalemateMsg() {
          Union = this.MyContext.Union
        };
        NetClientServiceManager.Instance.Send( ref msg);
      }

      this.DoDetectedMyGridIsStalemate();
    }
  }

  /// <summary>
  /// Lets subclasses raise OnPlayerCompleteBattle, since a C# event can only be invoked by its
  /// declaring class.
  /// </summary>
  protected void DoPlayerCompleteBattle( IFightContext context) {
    this.OnPlayerCompleteBattle?.Invoke( this, context);
  }

  void HandleQuitFightRspMsg( INetClientService service, NetPackage package) {
    var message = package.GetMessage<QuitFightRspMsg>();
    this.OnQuit?.Invoke( this, message.ErrorCode);
  }

  /// <summary>
  /// Registered so these message types have a handler, but nothing happens on entering or leaving.
  /// </summary>
  void HandleNotifyEnterFightMsg( INetClientService service, NetPackage package) {
  }

  void HandleNotifyLeaveFightMsg( INetClientService service, NetPackage package) {
  }

  void HandleNotifyStateChangedMsg( INetClientService service, NetPackage package) {
    var message = package.GetMessage<NotifyStateChangedMsg>();
    // The old id is captured before being overwritten, so the hook and the event both receive the
    // previous and the new state.
    var oldStateId = this.StateId;
    this.StateId = message.StateId;

    this.DoStateChangedMsg( oldStateId, message);
    this.OnNotifyStateChanged?.Invoke( this, oldStateId, StateId);
  }

  void HandleNotifyStateDurationChangedMsg( INetClientService service, NetPackage package) {
    var message = package.GetMessage<NotifyStateDurationChangedMsg>();
    // The event reads RemainingTime back through the getter, so it passes the clamped countdown
    // value.
    this.RemainingTime = message.RemainingTime;
    this.OnNotifyStateDurationChanged?.Invoke( this, RemainingTime);
  }

  /// <summary>
  /// On failure, copies the real cells' properties over the front-buffer cells, undoing the injury
  /// and connection predicted in ConnectLineCell. Without a front buffer there is nothing to roll
  /// back.
  /// </summary>
  void HandleConnectLineCellRspMsg( INetClientService service, NetPackage package) {
    var message = package.GetMessage<ConnectLineCellRspMsg>();
    this.OnConnectLineCell?.Invoke( this, message.ErrorCode);

    if (message.ErrorCode != ErrorCode.Success) {
      if (this.MyLineGridFrontBuff != null) {
        var startCell      = this.MyLineGrid.GetCell(message.StartCellId);
        var endCell        = this.MyLineGrid.GetCell(message.EndCellId);
        var startFrontCell = this.MyLineGridFrontBuff.GetCell(message.StartCellId);
        var endFrontCell   = this.MyLineGridFrontBuff.GetCell(message.EndCellId);
        startCell.CopyAllPropertiesTo(startFrontCell);
        endCell.CopyAllPropertiesTo(endFrontCell);
      }
    }
  }

  void HandleNotifyConnectLineCellMsg( INetClientService service, NetPackage package) {
    var message = package.GetMessage<NotifyConnectLineCellMsg>();
    // Notifications for a union with no known grid are dropped.
    if( !this.LineGrids.TryGetValue( message.Union, out var lineGrid)) {
      return ;
    }

    var startCell = lineGrid.GetCell( message.StartCellId);
    var endCell   = lineGrid.GetCell( message.EndCellId);

    if( LiveController.Instance.ClientConfig.EnabledAdvancePresent) {
      var cellDefine = DefineManager.Instance.GetDefine<LineCellDefine>( startCell.DefineName);
      // Skips the local player's own connects on cells with advance present, because
      // ConnectLineCell already raised the event with its predicted path; connects by others are
      // always passed on.
      if(! (message.OperatorId == this.MyContext.UserId && cellDefine.EnabledAdvancePresent)) {
        this.OnNotifyConnectLineCell?.Invoke( this, message.Union, message.OperatorId, message.Path, startCell, endCell);
      }
    }
    else {
      this.OnNotifyConnectLineCell?.Invoke( this, message.Union, message.OperatorId, message.Path, startCell, endCell);
    }
  }

  void HandleFireSkillRspMsg( INetClientService service, NetPackage package) {

    var message = package.GetMessage<FireSkillRspMsg>();
    // If the entity id is not among the local player's skills, the event is still raised, with a
    // null skill.
    this.MyPropsSkills.TryGetValue( message.SkillEntityId, out var skill);
    this.OnFirePropsSkillRsp?.Invoke( this, message.ErrorCode, skill);
  }

  /// <summary>
  /// The skill must exist and implement the matching fire interface. Its OnFire runs even if the
  /// owner's context is missing, but the event then is skipped. For this message the owner is
  /// passed as both caster and target, as in the two cell variants below.
  /// </summary>
  void HandleNotifyFireSkillMsg( INetClientService service, NetPackage package) {

    var message = package.GetMessage<NotifyFireSkillMsg>();
    if( this.Skills.TryGetValue( message.SkillEntityId, out var skill)) {
      if(skill is ISkillOnFire onFire) {
        onFire.OnFire( message.Cells);
        if (!Contexts.TryGetValue(skill.SkillData.UserId, out var context)) {
          return;
        }

        OnNotifyFireSkill?.Invoke(this, skill, context, context);
      }
    }
  }

  /// <summary>
  /// The skill fires before either context is looked up, and the event needs both the caster and
  /// the target context to be present.
  /// </summary>
  void HandleNotifyFireSkillToPlayerMsg( INetClientService service, NetPackage package) {

    var message = package.GetMessage<NotifyFireSkillToPlayerMsg>();
    if( this.Skills.TryGetValue( message.SkillEntityId, out var skill)) {
      if( skill is ISkillOnFireToPlayer onFireToPlayer) {
        onFireToPlayer.OnFire( message.TargetUserId, message.Cells);
        if (!Contexts.TryGetValue(skill.SkillData.UserId, out var signer)) {
          return;
        }

        if (!Contexts.TryGetValue(message.TargetUserId, out var target)) {
          return;
        }

        OnNotifyFireSkill?.Invoke(this, skill, signer, target);
      }
    }
  }

  void HandleNotifyFireSkillToCellMsg( INetClientService service, NetPackage package) {

    var message = package.GetMessage<NotifyFireSkillToCellMsg>();
    if( this.Skills.TryGetValue( message.SkillEntityId, out var skill)) {
      if( skill is ISkillOnFireToCell onFireToCell) {
        // The single target cell id and the affected cells list are both passed to the skill.
        onFireToCell.OnFire( message.CellId, message.Cells);
        if (!Contexts.TryGetValue(skill.SkillData.UserId, out var context)) {
          return;
        }

        OnNotifyFireSkill?.Invoke( this, skill, context, context);
      }
    }
  }

  void HandleNotifyFireSkillToCellsMsg( INetClientService service, NetPackage package) {

    var message = package.GetMessage<NotifyFireSkillToCellsMsg>();
    if( this.Skills.TryGetValue( message.SkillEntityId, out var skill)) {
      if( skill is ISkillOnFireToCells onFireToCells) {
        onFireToCells.OnFire( message.Cells);
        if (!Contexts.TryGetValue(skill.SkillData.UserId, out var context)) {
          return;
        }

        OnNotifyFireSkill?.Invoke( this, skill, context, context);
      }
    }
  }

  /// <summary>
  /// The message goes to listeners unchanged; this class keeps no state about destroyed cells.
  /// </summary>
  void HandleNotifyLineCellsDestroyedMsg( INetClientService service, NetPackage package) {

    var message = package.GetMessage<NotifyLineCellsDestroyedMsg>();
    this.OnNotifyLineCellsDestroyed?.Invoke( this, message);
  }
}
} // namespace
