// Stand-in for the KCP protocol library (System.Net.Sockets.Kcp): a compact, thread-safe implementation of standard KCP with the members the project calls.
using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace System.Net.Sockets.Kcp
{
    // KCP: reliable, ordered delivery of whole messages over an unreliable datagram link.
    // A datagram holds one or more segments: a 24-byte little-endian header (conv u32, cmd u8,
    // frg u8, wnd u16, ts u32, sn u32, una u32, len u32) and then len data bytes. A message larger
    // than MSS goes out as several segments whose frg counts down to 0.
    // Update, Input, Send and TryRecv run on different threads, so one lock guards all state.
    // Output is called while the lock is held, so datagrams leave in order.
    public sealed class Kcp : IKcpUpdate, IDisposable
    {
        private const int Overhead = 24, MtuDefault = 1400, IntervalDefault = 100;
        private const byte CmdPush = 81, CmdAck = 82, CmdWask = 83, CmdWins = 84;
        private const int AskSend = 1, AskTell = 2;
        private const int RtoNoDelay = 30, RtoMin = 100, RtoDefault = 200, RtoMax = 60000;
        private const uint WndSndDefault = 32, WndRcvDefault = 128, ThreshInit = 2, ThreshMin = 2;
        private const uint ProbeInit = 7000, ProbeLimit = 120000, FastAckLimit = 5;

        private readonly object _gate = new object();
        private readonly uint _conv;
        private readonly IKcpCallback _callback;
        private readonly IRentable _rentable;

        private readonly Queue<Segment> _sndQueue = new Queue<Segment>();
        private readonly LinkedList<Segment> _sndBuf = new LinkedList<Segment>();
        private readonly LinkedList<Segment> _rcvBuf = new LinkedList<Segment>();
        private readonly Queue<Segment> _rcvQueue = new Queue<Segment>();
        private readonly List<(uint sn, uint ts)> _ackList = new List<(uint sn, uint ts)>();

        private int _mss = MtuDefault - Overhead;
        private byte[] _buffer = new byte[MtuDefault];
        private int _offset;

        private uint _sndUna, _sndNxt, _rcvNxt;
        private uint _sndWnd = WndSndDefault, _rcvWnd = WndRcvDefault, _rmtWnd = WndRcvDefault;
        private uint _cwnd, _ssthresh = ThreshInit, _incr;
        private int _probe;
        private uint _tsProbe, _probeWait;
        private int _rxSrtt, _rxRttVal, _rxRto = RtoDefault, _rxMinRto = RtoMin;
        private uint _current, _tsFlush;
        private int _interval = IntervalDefault;
        private bool _updated, _disposed;
        private int _noDelay, _fastResend, _noCwnd;

        public Kcp(uint conv, IKcpCallback callback, IRentable rentable = null)
        {
            _conv = conv;
            _callback = callback ?? throw new ArgumentNullException(nameof(callback));
            _rentable = rentable;
        }

        // nodelay 0 doubles the RTO per loss, 1 or 2 grow it by half; interval is the flush period
        // in ms; resend N resends after N skipping acks (0 = off); nc 1 disables congestion control.
        // A negative argument keeps the current value.
        public int NoDelay(int nodelay, int interval, int resend, int nc)
        {
            lock (_gate)
            {
                if (nodelay >= 0)
                {
                    _noDelay = nodelay;
                    _rxMinRto = nodelay != 0 ? RtoNoDelay : RtoMin;
                }

                if (interval >= 0)
                    _interval = Math.Min(Math.Max(interval, 10), 5000);
                if (resend >= 0)
                    _fastResend = resend;
                if (nc >= 0)
                    _noCwnd = nc;
                return 0;
            }
        }

        // Windows in segments. The receive window stays at least 128, so the largest message the
        // peer may send (127 fragments) can always be reassembled.
        public int WndSize(int sndwnd, int rcvwnd)
        {
            lock (_gate)
            {
                if (sndwnd > 0)
                    _sndWnd = (uint)sndwnd;
                if (rcvwnd > 0)
                    _rcvWnd = Math.Max((uint)rcvwnd, WndRcvDefault);
                return 0;
            }
        }

        // Largest datagram passed to Output. Call it before sending.
        public int SetMtu(int mtu)
        {
            if (mtu < 50)
                return -1;
            lock (_gate)
            {
                _mss = mtu - Overhead;
                _buffer = new byte[mtu];
                return 0;
            }
        }

        // Copies one message into the send queue. Returns 0, -1 when disposed, or -2 when the
        // message would need 128 fragments or more.
        public int Send(ReadOnlySpan<byte> data)
        {
            lock (_gate)
            {
                if (_disposed)
                    return -1;

                int count = data.Length <= _mss ? 1 : (data.Length + _mss - 1) / _mss;
                if (count >= WndRcvDefault)
                    return -2;
                for (int i = 0; i < count; i++)
                {
                    int size = Math.Min(data.Length, _mss);
                    var seg = Segment.Create(data.Slice(0, size));
                    seg.Frg = (byte)(count - i - 1);
                    _sndQueue.Enqueue(seg);
                    data = data.Slice(size);
                }

                return 0;
            }
        }

        // Feeds one received datagram. Returns 0, or a negative value for a datagram that is too
        // short, belongs to another conversation, or is malformed.
        public int Input(ReadOnlySpan<byte> data)
        {
            lock (_gate)
            {
                if (_disposed || data.Length < Overhead)
                    return -1;

                uint prevUna = _sndUna, maxAck = 0;
                bool hasAck = false;

                while (data.Length >= Overhead)
                {
                    uint conv = BinaryPrimitives.ReadUInt32LittleEndian(data);
                    if (conv != _conv)
                        return -1;
                    byte cmd = data[4], frg = data[5];
                    uint wnd = BinaryPrimitives.ReadUInt16LittleEndian(data.Slice(6));
                    uint ts = BinaryPrimitives.ReadUInt32LittleEndian(data.Slice(8));
                    uint sn = BinaryPrimitives.ReadUInt32LittleEndian(data.Slice(12));
                    uint una = BinaryPrimitives.ReadUInt32LittleEndian(data.Slice(16));
                    uint len = BinaryPrimitives.ReadUInt32LittleEndian(data.Slice(20));
                    data = data.Slice(Overhead);

                    if (len > (uint)data.Length)
                        return -2;
                    if (cmd < CmdPush || cmd > CmdWins)
                        return -3;
                    _rmtWnd = wnd;
                    ParseUna(una);
                    ShrinkBuf();

                    switch (cmd)
                    {
                        case CmdAck:
                            if (Diff(_current, ts) >= 0)
                                UpdateRtt(Diff(_current, ts));
                            ParseAck(sn);
                            ShrinkBuf();

                            if (!hasAck || Diff(sn, maxAck) > 0)
                                maxAck = sn;
                            hasAck = true;
                            break;

                        case CmdPush:
                            if (Diff(sn, _rcvNxt + _rcvWnd) < 0)
                            {
                                _ackList.Add((sn, ts));

                                if (Diff(sn, _rcvNxt) >= 0)
                                    ParseData(sn, frg, data.Slice(0, (int)len));
                            }
                            break;

                        case CmdWask:
                            _probe |= AskTell;
                            break;
                    }

                    data = data.Slice((int)len);
                }

                if (hasAck)
                    ParseFastAck(maxAck);
                if (Diff(_sndUna, prevUna) > 0 && _cwnd < _rmtWnd)
                    GrowCwnd();
                return 0;
            }
        }

        // The next whole message, or a null buffer when none is complete. The caller disposes the
        // buffer; its first avalidLength bytes are the message.
        public (IMemoryOwner<byte> buffer, int avalidLength) TryRecv()
        {
            lock (_gate)
            {
                if (_disposed)
                    return (null, 0);
                int size = PeekSize();
                if (size < 0)
                    return (null, 0);
                bool recover = _rcvQueue.Count >= _rcvWnd;

                var owner = Rent(size);
                var span = owner.Memory.Span;
                int offset = 0;

                Segment seg;
                do
                {
                    seg = _rcvQueue.Dequeue();
                    seg.Data.AsSpan(0, seg.Length).CopyTo(span.Slice(offset));
                    offset += seg.Length;
                    seg.Release();
                }
                while (seg.Frg != 0);

                MoveReceived();

                // The window was full and now has room again: tell the peer at the next flush.
                if (recover && _rcvQueue.Count < _rcvWnd)
                    _probe |= AskTell;
                return (owner, size);
            }
        }

        // Advances the clock and flushes when the interval is due. The work is synchronous and the
        // returned task is already complete.
        public Task Update(DateTime time, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.CompletedTask;
            lock (_gate)
            {
                if (_disposed)
                    return Task.CompletedTask;
                _current = ToMs(time);
                if (!_updated)
                    _tsFlush = _current;
                _updated = true;

                // A clock jump of 10 s or more restarts the flush schedule.
                int slap = Diff(_current, _tsFlush);
                if (slap >= 10000 || slap < -10000)
                    _tsFlush = _current;

                if (Diff(_current, _tsFlush) >= 0)
                {
                    _tsFlush += (uint)_interval;
                    if (Diff(_current, _tsFlush) >= 0)
                        _tsFlush = _current + (uint)_interval;
                    Flush();
                }
            }

            return Task.CompletedTask;
        }

        // Milliseconds until Update next has work (0 = now), at most the interval. Update flushes
        // only on its schedule, and each flush also sends due retransmissions, so the next flush
        // time is what to wait for.
        public int Check(DateTime time)
        {
            lock (_gate)
            {
                if (_disposed)
                    return _interval;
                if (!_updated)
                    return 0;
                int wait = Diff(_tsFlush, ToMs(time));
                if (wait <= 0 || wait > 10000)
                    return 0;
                return Math.Min(wait, _interval);
            }
        }

        // Sends queued data, acks and due retransmissions now, e.g. before a disconnect.
        public void SafeFlush()
        {
            lock (_gate)
            {
                if (_disposed)
                    return;
                if (!_updated)
                    _tsFlush = _current = ToMs(DateTime.UtcNow);
                _updated = true;

                Flush();
            }
        }

        public void Dispose()
        {
            lock (_gate)
            {
                if (_disposed)
                    return;
                _disposed = true;

                // Every other member checks _disposed, so the collections are not touched again.
                foreach (var seg in _sndQueue.Concat(_sndBuf).Concat(_rcvBuf).Concat(_rcvQueue))
                    seg.Release();
            }
        }

        private void Flush()
        {
            uint wnd = _rcvQueue.Count < _rcvWnd ? _rcvWnd - (uint)_rcvQueue.Count : 0;
            uint una = _rcvNxt;

            foreach (var (sn, ts) in _ackList)
                Put(CmdAck, 0, wnd, ts, sn, una, default);
            _ackList.Clear();

            // A zero remote window is probed with WASK, waiting longer each time.
            if (_rmtWnd != 0)
                _tsProbe = _probeWait = 0;
            else if (_probeWait == 0)
            {
                _probeWait = ProbeInit;
                _tsProbe = _current + _probeWait;
            }
            else if (Diff(_current, _tsProbe) >= 0)
            {
                _probeWait = Math.Min(Math.Max(_probeWait, ProbeInit) * 3 / 2, ProbeLimit);
                _tsProbe = _current + _probeWait;
                _probe |= AskSend;
            }

            if ((_probe & AskSend) != 0)
                Put(CmdWask, 0, wnd, 0, 0, una, default);
            if ((_probe & AskTell) != 0)
                Put(CmdWins, 0, wnd, 0, 0, una, default);
            _probe = 0;

            // Move queued segments into the send buffer as far as the window allows.
            uint cwnd = Math.Min(_sndWnd, _rmtWnd);
            if (_noCwnd == 0)
                cwnd = Math.Min(_cwnd, cwnd);
            while (_sndQueue.Count > 0 && Diff(_sndNxt, _sndUna + cwnd) < 0)
            {
                var seg = _sndQueue.Dequeue();
                seg.Sn = _sndNxt++;
                seg.Xmit = 0;
                seg.FastAck = 0;
                _sndBuf.AddLast(seg);
            }

            uint resent = _fastResend > 0 ? (uint)_fastResend : uint.MaxValue;
            int rtoMin = _noDelay == 0 ? _rxRto >> 3 : 0;
            bool lost = false, change = false;

            foreach (var seg in _sndBuf)
            {
                bool send = false;

                if (seg.Xmit == 0)
                {
                    send = true;
                    seg.Rto = _rxRto;
                    seg.ResendTs = _current + (uint)(seg.Rto + rtoMin);
                }
                else if (Diff(_current, seg.ResendTs) >= 0)
                {
                    send = true;
                    lost = true;
                    int step = _noDelay == 0 ? Math.Max(seg.Rto, _rxRto) : (_noDelay < 2 ? seg.Rto : _rxRto) / 2;
                    seg.Rto = Math.Min(seg.Rto + step, RtoMax);
                    seg.ResendTs = _current + (uint)seg.Rto;
                }
                else if (seg.FastAck >= resent && seg.Xmit <= FastAckLimit)
                {
                    send = true;
                    change = true;
                    seg.FastAck = 0;
                    seg.ResendTs = _current + (uint)seg.Rto;
                }

                if (send)
                {
                    seg.Xmit++;
                    Put(CmdPush, seg.Frg, wnd, _current, seg.Sn, una, seg.Data.AsSpan(0, seg.Length));
                }
            }

            Emit();

            if (change)
            {
                _ssthresh = Math.Max((_sndNxt - _sndUna) / 2, ThreshMin);
                _cwnd = _ssthresh + resent;
                _incr = _cwnd * (uint)_mss;
            }

            if (lost)
                _ssthresh = Math.Max(_cwnd / 2, ThreshMin);
            if (lost || _cwnd < 1)
            {
                _cwnd = 1;
                _incr = (uint)_mss;
            }
        }

        // Appends a segment to the datagram being built, sending that datagram first when the
        // segment would not fit in the MTU.
        private void Put(byte cmd, byte frg, uint wnd, uint ts, uint sn, uint una, ReadOnlySpan<byte> data)
        {
            if (_offset + Overhead + data.Length > _buffer.Length)
                Emit();
            if (Overhead + data.Length > _buffer.Length)
                _buffer = new byte[Overhead + data.Length];
            var span = _buffer.AsSpan(_offset);
            BinaryPrimitives.WriteUInt32LittleEndian(span, _conv);
            span[4] = cmd;
            span[5] = frg;
            BinaryPrimitives.WriteUInt16LittleEndian(span.Slice(6), (ushort)Math.Min(wnd, ushort.MaxValue));
            BinaryPrimitives.WriteUInt32LittleEndian(span.Slice(8), ts);
            BinaryPrimitives.WriteUInt32LittleEndian(span.Slice(12), sn);
            BinaryPrimitives.WriteUInt32LittleEndian(span.Slice(16), una);
            BinaryPrimitives.WriteUInt32LittleEndian(span.Slice(20), (uint)data.Length);
            data.CopyTo(span.Slice(Overhead));
            _offset += Overhead + data.Length;
        }

        // Passes the datagram built so far to the callback in a rented buffer; the callee disposes it.
        private void Emit()
        {
            if (_offset == 0)
                return;
            var owner = Rent(_offset);
            _buffer.AsSpan(0, _offset).CopyTo(owner.Memory.Span);
            int length = _offset;
            _offset = 0;
            _callback.Output(owner, length);
        }

        private void UpdateRtt(int rtt)
        {
            if (_rxSrtt == 0)
            {
                _rxSrtt = rtt;
                _rxRttVal = rtt / 2;
            }
            else
            {
                int delta = Math.Abs(rtt - _rxSrtt);
                _rxRttVal = (3 * _rxRttVal + delta) / 4;
                _rxSrtt = Math.Max((7 * _rxSrtt + rtt) / 8, 1);
            }

            int rto = _rxSrtt + Math.Max(_interval, 4 * _rxRttVal);
            _rxRto = Math.Min(Math.Max(rto, _rxMinRto), RtoMax);
        }

        private void ShrinkBuf() => _sndUna = _sndBuf.First != null ? _sndBuf.First.Value.Sn : _sndNxt;

        // The peer has everything before una, so those segments leave the send buffer.
        private void ParseUna(uint una)
        {
            while (_sndBuf.First != null && Diff(una, _sndBuf.First.Value.Sn) > 0)
            {
                _sndBuf.First.Value.Release();
                _sndBuf.RemoveFirst();
            }
        }

        private void ParseAck(uint sn)
        {
            if (Diff(sn, _sndUna) < 0 || Diff(sn, _sndNxt) >= 0)
                return;
            for (var node = _sndBuf.First; node != null; node = node.Next)
            {
                if (node.Value.Sn == sn)
                {
                    node.Value.Release();
                    _sndBuf.Remove(node);
                    break;
                }

                if (Diff(sn, node.Value.Sn) < 0)
                    break;
            }
        }

        // Each segment older than the highest acked one was skipped once more (for fast resend).
        private void ParseFastAck(uint sn)
        {
            if (Diff(sn, _sndUna) < 0 || Diff(sn, _sndNxt) >= 0)
                return;
            foreach (var seg in _sndBuf)
            {
                if (Diff(sn, seg.Sn) < 0)
                    break;
                if (sn != seg.Sn)
                    seg.FastAck++;
            }
        }

        private void GrowCwnd()
        {
            uint mss = (uint)_mss;

            if (_cwnd < _ssthresh)
            {
                _cwnd++;
                _incr += mss;
            }
            else
            {
                if (_incr < mss)
                    _incr = mss;
                _incr += mss * mss / _incr + mss / 16;
                if ((_cwnd + 1) * mss <= _incr)
                    _cwnd = (_incr + mss - 1) / mss;
            }

            if (_cwnd > _rmtWnd)
            {
                _cwnd = _rmtWnd;
                _incr = _rmtWnd * mss;
            }
        }

        // Stores a received segment in sn order, dropping duplicates and anything outside the
        // window, then moves whatever is now contiguous to the receive queue.
        private void ParseData(uint sn, byte frg, ReadOnlySpan<byte> data)
        {
            if (Diff(sn, _rcvNxt + _rcvWnd) >= 0 || Diff(sn, _rcvNxt) < 0)
                return;

            // Search from the back for the last segment older than this one.
            var node = _rcvBuf.Last;
            while (node != null && Diff(sn, node.Value.Sn) < 0)
                node = node.Previous;
            if (node != null && node.Value.Sn == sn)
                return;

            var seg = Segment.Create(data);
            seg.Sn = sn;
            seg.Frg = frg;

            if (node == null)
                _rcvBuf.AddFirst(seg);
            else
                _rcvBuf.AddAfter(node, seg);

            MoveReceived();
        }

        private void MoveReceived()
        {
            while (_rcvBuf.First != null && _rcvBuf.First.Value.Sn == _rcvNxt && _rcvQueue.Count < _rcvWnd)
            {
                _rcvQueue.Enqueue(_rcvBuf.First.Value);
                _rcvBuf.RemoveFirst();
                _rcvNxt++;
            }
        }

        // Size of the first whole message in the receive queue, or -1 when it is incomplete.
        private int PeekSize()
        {
            if (_rcvQueue.Count == 0)
                return -1;
            var first = _rcvQueue.Peek();
            if (first.Frg == 0)
                return first.Length;
            if (_rcvQueue.Count < first.Frg + 1)
                return -1;
            int size = 0;
            foreach (var seg in _rcvQueue)
            {
                size += seg.Length;
                if (seg.Frg == 0)
                    break;
            }

            return size;
        }

        private IMemoryOwner<byte> Rent(int length) => _rentable != null ? _rentable.RentBuffer(length) : new PooledBuffer(length);

        private static uint ToMs(DateTime time) => unchecked((uint)(time.Ticks / TimeSpan.TicksPerMillisecond));

        // Signed distance between two wrapping 32-bit counters (timestamps or sequence numbers).
        private static int Diff(uint later, uint earlier) => unchecked((int)(later - earlier));

        private sealed class Segment
        {
            public byte Frg;
            public uint Sn, ResendTs, FastAck, Xmit;
            public int Rto, Length;
            public byte[] Data;

            public static Segment Create(ReadOnlySpan<byte> data)
            {
                var seg = new Segment { Data = ArrayPool<byte>.Shared.Rent(Math.Max(data.Length, 1)), Length = data.Length };
                data.CopyTo(seg.Data);
                return seg;
            }

            public void Release()
            {
                if (Data != null)
                {
                    ArrayPool<byte>.Shared.Return(Data);
                    Data = null;
                }
            }
        }

        // An ArrayPool array whose Memory is exactly the requested length.
        private sealed class PooledBuffer : IMemoryOwner<byte>
        {
            private readonly int _length;
            private byte[] _array;

            public PooledBuffer(int length)
            {
                _length = length;
                _array = ArrayPool<byte>.Shared.Rent(Math.Max(length, 1));
            }

            public Memory<byte> Memory => new Memory<byte>(_array ?? throw new ObjectDisposedException(nameof(PooledBuffer)), 0, _length);

            public void Dispose()
            {
                var array = Interlocked.Exchange(ref _array, null);
                if (array != null)
                    ArrayPool<byte>.Shared.Return(array);
            }
        }
    }
}
