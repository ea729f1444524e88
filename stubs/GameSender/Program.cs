// GameSender: stands in for the racing game. It sends a short made-up race as UDP telemetry in
// the byte layout of packet format 2020 (the one format the program parses, MainWindow.Udp2020):
// a 24-byte header, then the packet body. Usage:
//   dotnet run --project stubs/GameSender -- [port=20777] [laps=3] [frameMs=50]
// It sends to 127.0.0.1 only. Packets: 1 session, 2 lap data, 4 participants, 5 car setups,
// 6 car telemetry, 7 car status, 0 motion, 3 events (SSTA, FTLP, SPTP, CHQF, SEND), 8 final classification.
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = args.Length > 0 ? int.Parse(args[0]) : 20777;
int laps = args.Length > 1 ? int.Parse(args[1]) : 3;
int frameMs = args.Length > 2 ? int.Parse(args[2]) : 50;

var race = new Race(laps);
using var udp = new UdpClient(AddressFamily.InterNetwork);
var target = new IPEndPoint(IPAddress.Loopback, port);
int sent = 0;
void Send(byte[] packet) { udp.Send(packet, packet.Length, target); sent++; }

Console.WriteLine($"GameSender: {Race.Cars} cars, {laps} laps, to 127.0.0.1:{port}");
Send(race.Session());
Send(race.LapData());          // lap data first: the program reads participants only after it
Send(race.Participants());
Send(race.CarSetups());
Send(race.Event("SSTA"));
int frame = 0;
while (!race.Finished)
{
    race.Step(0.5f);           // half a second of race time per frame
    Send(race.Motion());
    Send(race.LapData());
    Send(race.CarTelemetry());
    Send(race.CarStatus());
    if (race.NewFastestLapCar >= 0) Send(race.Event("FTLP", (byte)race.NewFastestLapCar));
    if (frame % 20 == 0) { Send(race.Session()); Send(race.Participants()); Send(race.CarSetups()); Send(race.Event("SPTP", (byte)(frame / 20 % Race.Cars))); }
    frame++;
    if (frameMs > 0) Thread.Sleep(frameMs);
}
Send(race.Event("CHQF"));
Send(race.FinalClassification());
Send(race.Event("SEND"));
Console.WriteLine($"GameSender: done, {sent} packets sent");

sealed class Race
{
    public const int Cars = 20;        // the 2020 packets always carry 22 slots; 20 are used
    const int Slots = 22;
    const float TrackLength = 5000f;
    readonly int _laps;
    readonly ulong _sessionUid = 0x5EED_2020_0000_0001UL;
    uint _frame;
    float _time;
    readonly float[] _speed = new float[Slots];      // m/s
    readonly float[] _dist = new float[Slots];       // total distance
    readonly float[] _lapStart = new float[Slots];   // session time the current lap began
    readonly float[] _lastLap = new float[Slots], _bestLap = new float[Slots];
    readonly ushort[] _s1 = new ushort[Slots], _s2 = new ushort[Slots];
    readonly byte[] _bestLapNum = new byte[Slots];
    readonly double[] _finishTime = new double[Slots];
    float _fastest = float.MaxValue;
    public int NewFastestLapCar { get; private set; } = -1;
    public bool Finished { get; private set; }
    static readonly string[] Names = { "Alex Stand", "Bea Test", "Carl Dummy", "Dana Sample", "Eli Mock", "Fay Probe", "Gus Trial", "Hana Check",
        "Ivo Fake", "Jill Model", "Kai Bench", "Lia Draft", "Max Pilot", "Nia Proxy", "Otto Demo", "Pia Stub", "Quin Field", "Rosa Grid", "Sam Apex", "Tia Line" };

    public Race(int laps)
    {
        _laps = laps;
        for (int i = 0; i < Cars; i++)
        {
            _speed[i] = 62f - i * 0.35f;      // about 80 s laps, the front runners a bit faster
            _dist[i] = -i * 8f;              // grid: 8 m apart
        }
    }

    public void Step(float dt)
    {
        _time += dt;
        _frame++;
        NewFastestLapCar = -1;
        bool leaderDone = false;
        for (int i = 0; i < Cars; i++)
        {
            if (_finishTime[i] > 0) continue;
            float wobble = 1f + 0.04f * MathF.Sin(_time * 0.7f + i);
            float before = _dist[i];
            _dist[i] += _speed[i] * wobble * dt;
            int lapBefore = LapOf(before), lapNow = LapOf(_dist[i]);
            float inLap = InLap(_dist[i]);
            if (_s1[i] == 0 && inLap >= TrackLength / 3 && _dist[i] > 0) _s1[i] = (ushort)((_time - _lapStart[i]) * 1000);
            if (_s2[i] == 0 && inLap >= 2 * TrackLength / 3 && _dist[i] > 0) _s2[i] = (ushort)((_time - _lapStart[i]) * 1000 - _s1[i]);
            if (lapNow > lapBefore && lapBefore >= 1)
            {
                _lastLap[i] = _time - _lapStart[i];
                if (_bestLap[i] == 0 || _lastLap[i] < _bestLap[i]) { _bestLap[i] = _lastLap[i]; _bestLapNum[i] = (byte)lapBefore; }
                if (_lastLap[i] < _fastest) { _fastest = _lastLap[i]; NewFastestLapCar = i; }
                _lapStart[i] = _time; _s1[i] = 0; _s2[i] = 0;
                if (lapBefore >= _laps) { _finishTime[i] = _time; if (Position(i) == 1) leaderDone = true; }
            }
            else if (lapNow > lapBefore) { _lapStart[i] = _time; _s1[i] = 0; _s2[i] = 0; }
        }
        if (leaderDone || Enumerable.Range(0, Cars).All(c => _finishTime[c] > 0))
        {
            for (int i = 0; i < Cars; i++) if (_finishTime[i] == 0) _finishTime[i] = _time + Position(i);
            Finished = true;
        }
    }

    static int LapOf(float d) => d < 0 ? 1 : (int)(d / TrackLength) + 1;
    static float InLap(float d) => d < 0 ? TrackLength + d : d % TrackLength;
    int CurrentLap(int i) => Math.Min(LapOf(_dist[i]), _laps);
    int Position(int i)
    {
        int p = 1;
        for (int j = 0; j < Cars; j++)
            if (j != i && (_finishTime[j] > 0 && _finishTime[i] > 0 ? _finishTime[j] < _finishTime[i] : _dist[j] > _dist[i] || (_dist[j] == _dist[i] && j < i))) p++;
        return p;
    }

    BinaryWriter Header(MemoryStream ms, byte packetId)
    {
        var w = new BinaryWriter(ms);
        w.Write((ushort)2020);     // m_packetFormat
        w.Write((byte)1);          // m_gameMajorVersion
        w.Write((byte)18);         // m_gameMinorVersion
        w.Write((byte)1);          // m_packetVersion
        w.Write(packetId);         // m_packetId
        w.Write(_sessionUid);      // m_sessionUID
        w.Write(_time);            // m_sessionTime
        w.Write(_frame);           // m_frameIdentifier
        w.Write((byte)0);          // m_playerCarIndex
        w.Write((byte)255);        // m_secondaryPlayerCarIndex
        return w;
    }

    static byte[] Done(MemoryStream ms, int size)
    {
        if (ms.Length != size) throw new InvalidOperationException($"packet is {ms.Length} bytes, the 2020 layout has {size}");
        return ms.ToArray();
    }

    public byte[] Motion()      // id 0, 1464 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 0);
        float r = TrackLength / (2 * MathF.PI);
        for (int i = 0; i < Slots; i++)
        {
            float a = InLap(_dist[i]) / r;
            float v = i < Cars ? _speed[i] : 0;
            w.Write(r * MathF.Cos(a)); w.Write(0f); w.Write(r * MathF.Sin(a));          // world position
            w.Write(-v * MathF.Sin(a)); w.Write(0f); w.Write(v * MathF.Cos(a));          // world velocity
            w.Write((short)(-MathF.Sin(a) * 32767)); w.Write((short)0); w.Write((short)(MathF.Cos(a) * 32767)); // forward dir
            w.Write((short)(MathF.Cos(a) * 32767)); w.Write((short)0); w.Write((short)(MathF.Sin(a) * 32767));  // right dir
            w.Write(i < Cars ? v * v / r / 9.81f : 0f); w.Write(0.1f); w.Write(1f);     // g lateral, longitudinal, vertical
            w.Write(a); w.Write(0f); w.Write(0f);                                        // yaw, pitch, roll
        }
        for (int k = 0; k < 12; k++) w.Write(0.01f * k);  // suspension position / velocity / acceleration
        for (int k = 0; k < 4; k++) w.Write(_speed[0]);   // wheel speed
        for (int k = 0; k < 4; k++) w.Write(0.02f);       // wheel slip
        w.Write(0f); w.Write(0f); w.Write(_speed[0]);     // local velocity
        for (int k = 0; k < 6; k++) w.Write(0f);          // angular velocity, acceleration
        w.Write(0.05f);                                   // front wheels angle
        return Done(ms, 1464);
    }

    public byte[] Session()     // id 1, 251 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 1);
        w.Write((byte)1); w.Write((sbyte)31); w.Write((sbyte)24); w.Write((byte)_laps);   // weather, track / air temperature, laps
        w.Write((ushort)TrackLength); w.Write((byte)10); w.Write((sbyte)10); w.Write((byte)0); // length, session type (race), track id, formula
        w.Write((ushort)Math.Max(0, 3600 - (int)_time)); w.Write((ushort)3600);              // time left, duration
        w.Write((byte)80); w.Write((byte)0); w.Write((byte)0); w.Write((byte)255); w.Write((byte)0); // pit limit, paused, spectating, spectator idx, SLI
        w.Write((byte)3);                                                                    // marshal zones
        for (int z = 0; z < 21; z++) { w.Write(z < 3 ? z / 3f : 0f); w.Write((sbyte)(z < 3 ? 0 : -1)); }
        w.Write((byte)0); w.Write((byte)0); w.Write((byte)4);                                // safety car, network game, forecast samples
        for (int s = 0; s < 20; s++)
        {
            w.Write((byte)10); w.Write((byte)(s < 4 ? s * 5 : 0)); w.Write((byte)(s == 3 ? 3 : 1)); w.Write((sbyte)31); w.Write((sbyte)24);
        }
        return Done(ms, 251);
    }

    public byte[] LapData()     // id 2, 1190 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 2);
        for (int i = 0; i < Slots; i++)
        {
            bool used = i < Cars;
            float inLap = used ? InLap(_dist[i]) : 0;
            int sector = inLap >= 2 * TrackLength / 3 ? 2 : inLap >= TrackLength / 3 ? 1 : 0;
            w.Write(used ? _lastLap[i] : 0f); w.Write(used ? _time - _lapStart[i] : 0f);
            w.Write(used ? _s1[i] : (ushort)0); w.Write(used ? _s2[i] : (ushort)0);
            w.Write(used ? _bestLap[i] : 0f); w.Write(used ? _bestLapNum[i] : (byte)0);
            for (int k = 0; k < 3; k++) w.Write((ushort)0);                      // best lap sector times
            for (int k = 0; k < 3; k++) { w.Write((ushort)0); w.Write((byte)0); } // best overall sectors
            w.Write(inLap); w.Write(used ? _dist[i] : 0f); w.Write(0f);         // lap / total distance, SC delta
            w.Write((byte)(used ? Position(i) : 0)); w.Write((byte)(used ? CurrentLap(i) : 0));
            w.Write((byte)0); w.Write((byte)sector); w.Write((byte)0); w.Write((byte)0); // pit status, sector, invalid, penalties
            w.Write((byte)(used ? i + 1 : 0)); w.Write((byte)(used ? 4 : 0)); w.Write((byte)(used ? (_finishTime[i] > 0 ? 3 : 2) : 0)); // grid, driver status, result status
        }
        return Done(ms, 1190);
    }

    public byte[] Event(string code, byte vehicle = 0)   // id 3, 35 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 3);
        w.Write(Encoding.ASCII.GetBytes(code));
        w.Write(vehicle);
        w.Write(vehicle >= Cars ? 0f : code == "FTLP" ? _bestLap[vehicle] : code == "SPTP" ? _speed[vehicle] * 3.6f : 0f); // lap time s, speed trap km/h
        w.Write(new byte[2]);
        return Done(ms, 35);
    }

    public byte[] Participants()   // id 4, 1213 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 4);
        w.Write((byte)Cars);
        for (int i = 0; i < Slots; i++)
        {
            bool used = i < Cars;
            w.Write((byte)(i == 0 ? 0 : 1)); w.Write((byte)(used ? i : 0)); w.Write((byte)(used ? i / 2 : 0)); // AI, driver id, team id
            w.Write((byte)(used ? i + 2 : 0)); w.Write((byte)(used ? 1 + i % 5 : 0));                        // race number, nationality
            var name = new byte[48];
            if (used) Encoding.UTF8.GetBytes(Names[i]).CopyTo(name, 0);
            w.Write(name);
            w.Write((byte)(i == 0 ? 1 : 0));                                                                   // your telemetry
        }
        return Done(ms, 1213);
    }

    public byte[] CarSetups()      // id 5, 1102 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 5);
        for (int i = 0; i < Slots; i++)
        {
            w.Write((byte)5); w.Write((byte)6); w.Write((byte)75); w.Write((byte)55);         // wings, differential
            w.Write(-3.0f); w.Write(-1.5f); w.Write(0.05f); w.Write(0.2f);                      // camber, toe
            w.Write((byte)4); w.Write((byte)3); w.Write((byte)5); w.Write((byte)4);             // suspension, anti roll bars
            w.Write((byte)3); w.Write((byte)6); w.Write((byte)100); w.Write((byte)56);          // ride heights, brake pressure, bias
            w.Write(21.5f); w.Write(21.5f); w.Write(23.0f); w.Write(23.0f);                     // tyre pressures RL RR FL FR
            w.Write((byte)6); w.Write(30f);                                                     // ballast, fuel load
        }
        return Done(ms, 1102);
    }

    public byte[] CarTelemetry()   // id 6, 1307 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 6);
        for (int i = 0; i < Slots; i++)
        {
            float v = i < Cars && _finishTime[i] == 0 ? _speed[i] * (1f + 0.04f * MathF.Sin(_time * 0.7f + i)) : 0;
            float throttle = 0.5f + 0.5f * MathF.Sin(_time + i);
            w.Write((ushort)(v * 3.6f)); w.Write(throttle); w.Write(0.1f * MathF.Sin(_time * 2 + i)); w.Write(throttle < 0.2f ? 0.6f : 0f);
            w.Write((byte)0); w.Write((sbyte)(v > 0 ? 7 : 0)); w.Write((ushort)(v > 0 ? 11000 : 4000)); w.Write((byte)0); w.Write((byte)(v > 0 ? 80 : 0));
            for (int k = 0; k < 4; k++) w.Write((ushort)480);   // brake temperatures
            for (int k = 0; k < 4; k++) w.Write((byte)95);      // tyre surface temperatures
            for (int k = 0; k < 4; k++) w.Write((byte)100);     // tyre inner temperatures
            w.Write((ushort)110);                                // engine temperature
            for (int k = 0; k < 4; k++) w.Write(22.5f);         // tyre pressures
            for (int k = 0; k < 4; k++) w.Write((byte)0);       // surface type
        }
        w.Write(0u); w.Write((byte)255); w.Write((byte)255); w.Write((sbyte)0); // buttons, MFD panels, suggested gear
        return Done(ms, 1307);
    }

    public byte[] CarStatus()      // id 7, 1344 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 7);
        for (int i = 0; i < Slots; i++)
        {
            float run = i < Cars ? Math.Max(_dist[i], 0) / (TrackLength * _laps) : 0;
            w.Write((byte)0); w.Write((byte)0); w.Write((byte)1); w.Write((byte)56); w.Write((byte)0); // TC, ABS, fuel mix, bias, limiter
            w.Write(30f - 25f * run); w.Write(110f); w.Write(2f);                                       // fuel in tank, capacity, laps left
            w.Write((ushort)12000); w.Write((ushort)4000); w.Write((byte)8); w.Write((byte)0); w.Write((ushort)0); // rpm, gears, DRS
            for (int k = 0; k < 4; k++) w.Write((byte)(30 * run));                                     // tyre wear
            w.Write((byte)16); w.Write((byte)16); w.Write((byte)(_laps * run));                         // actual / visual compound, age
            for (int k = 0; k < 4; k++) w.Write((byte)(20 * run));                                      // tyre damage
            for (int k = 0; k < 6; k++) w.Write((byte)0);                                               // wing, DRS, engine, gearbox damage
            w.Write((sbyte)0); w.Write(2000000f); w.Write((byte)1);                                     // FIA flag, ERS store, ERS mode
            w.Write(300000f); w.Write(100000f); w.Write(500000f);                                       // harvested K, H, deployed
        }
        return Done(ms, 1344);
    }

    public byte[] FinalClassification()   // id 8, 839 bytes
    {
        var ms = new MemoryStream(); var w = Header(ms, 8);
        w.Write((byte)Cars);
        int[] points = { 25, 18, 15, 12, 10, 8, 6, 4, 2, 1 };
        for (int i = 0; i < Slots; i++)
        {
            bool used = i < Cars;
            int pos = used ? Position(i) : 0;
            w.Write((byte)pos); w.Write((byte)(used ? _laps : 0)); w.Write((byte)(used ? i + 1 : 0));
            w.Write((byte)(pos >= 1 && pos <= 10 ? points[pos - 1] : 0)); w.Write((byte)0); w.Write((byte)(used ? 3 : 0)); // points, stops, result
            w.Write(used ? _bestLap[i] : 0f); w.Write(used ? _finishTime[i] : 0d);
            w.Write((byte)0); w.Write((byte)0); w.Write((byte)(used ? 1 : 0));     // penalty time, penalties, stints
            var actual = new byte[8]; var visual = new byte[8];
            if (used) { actual[0] = 16; visual[0] = 16; }
            w.Write(actual); w.Write(visual);
        }
        return Done(ms, 839);
    }
}
