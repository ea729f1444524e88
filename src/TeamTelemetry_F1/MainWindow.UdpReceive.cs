using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The UDP receive loop: listens for the game's telemetry on the listening port, forwards each
    /// datagram to the active copy addresses, reads the packet header and hands the packet to the
    /// parser (Udp2020) on the thread that owns the windows.
    /// </summary>
    public partial class MainWindow
    {
        private Thread _udpReceiveThread;
        private volatile bool _udpReceiveRunning;

        /// <summary>Packets the parser stopped on with an exception.</summary>
        public static long counterUDP_parseErrors;

        /// <summary>
        /// Opens the UDP client on the listening port of the settings (udp_listening_port; if that
        /// port cannot be opened, udp_listening_port2; 20777, the code's <see cref="port"/>, when
        /// none is set) and starts the receive thread. Does nothing while the loop runs already.
        /// </summary>
        public void UdpReceiveStart()
        {
            if (_udpReceiveThread != null)
                return;

            PrepareUdpArrays();

            // the windows may start the refresh of their maps before the first packet arrives
            dashboardOneUpdater ??= new DashboardOneUpdater(this);
            raceTrackUpdater ??= new RaceTrackUpdater(this);
            timingTowerUpdater ??= new Widget2TimingTowerUpdater(this);

            int defaultPort = int.TryParse(port, out int p) ? p : 20777;
            int first = udp_listening_port > 0 ? udp_listening_port : defaultPort;
            try
            {
                receivingUdpClient = OpenListeningClient(first);
                udp_listening_port_final = first;
            }
            catch (SocketException ex)
            {
                SimpleDebugText($"{DateTime.Now}: UDP port {first} cannot be opened ({ex.SocketErrorCode})");
                if (udp_listening_port2 <= 0 || udp_listening_port2 == first)
                    return; // nothing is received; the program runs on without live data
                try
                {
                    receivingUdpClient = OpenListeningClient(udp_listening_port2);
                    udp_listening_port_final = udp_listening_port2;
                }
                catch (SocketException ex2)
                {
                    SimpleDebugText($"{DateTime.Now}: UDP port {udp_listening_port2} cannot be opened ({ex2.SocketErrorCode})");
                    return;
                }
            }
            SimpleDebugText($"{DateTime.Now}: Listening for telemetry on UDP port {udp_listening_port_final}");

            _udpReceiveRunning = true;
            _udpReceiveThread = new Thread(UdpReceiveLoop) { IsBackground = true, Name = "UDP receive" };
            _udpReceiveThread.Start();
        }

        /// <summary>Stops the receive thread and closes the listening and forwarding clients.</summary>
        public void UdpReceiveStop()
        {
            _udpReceiveRunning = false;
            try { receivingUdpClient?.Close(); } catch (ObjectDisposedException) { }
            _udpReceiveThread?.Join(1000);
            _udpReceiveThread = null;
            receivingUdpClient = null;
            lock (_forwardLock)
            {
                _forwardClient1?.Dispose(); _forwardClient1 = null; _forwardEndpoint1 = null; _forwardAddr1Cache = null; _forwardPort1Cache = 0;
                _forwardClient2?.Dispose(); _forwardClient2 = null; _forwardEndpoint2 = null; _forwardAddr2Cache = null; _forwardPort2Cache = 0;
            }
        }

        /// <summary>Longest track the per-metre traces hold, in metres.</summary>
        private const int MaxTrackMeters = 10000;
        /// <summary>Position slots of the final classification (1..30; see finalDriverPos).</summary>
        private const int FinalSlots = 31;

        /// <summary>
        /// Makes the arrays the parser (Udp2020) writes that MainWindow declares without a size:
        /// per-car sample counters and traces (sample index up to maxSample), per-metre lap traces
        /// ([lap or car, metre]), marshal zones and the final classification (by position).
        /// Arrays that exist already are kept.
        /// </summary>
        private static void PrepareUdpArrays()
        {
            m_zaehler ??= new long[_cntRaceDriverSession];
            m_zaehler_old ??= new long[_cntRaceDriverSession];
            m_s_x ??= new double[maxSample];
            m_s_z ??= new double[maxSample];
            m_s_xP ??= new double[maxSample];
            m_s_zP ??= new double[maxSample];
            m_s_gForceLateral ??= new double[maxSample];
            m_s_tyresSurfaceTemperature_fl ??= new int[maxSample];
            m_s_tyresSurface_g_fl ??= new double[256]; // by surface temperature (a byte)
            m_s_LapDistance ??= new double[_cntRaceDriverSession, maxSample];
            m_s_time_t ??= new double[_cntRaceDriverSession, MaxTrackMeters];
            m_s_time_tS ??= new double[_cntRaceDriverSession, MaxTrackMeters];
            m_s_time_t_oldF1 ??= new double[MaxTrackMeters];
            m_s_time_tS_oldF1 ??= new double[MaxTrackMeters];
            m_s_time_deltaFirst ??= new double[_maxRunde + 1, MaxTrackMeters];
            m_s_time_deltaFront ??= new double[_maxRunde + 1, MaxTrackMeters];
            m_s_time_deltaBehind ??= new double[_maxRunde + 1, MaxTrackMeters];
            time_deltaFirst ??= new double[_cntRaceDriver];
            m_track_zoneFlag ??= new int[_marshalZones + 2];
            m_track_zoneStart ??= new float[_marshalZones + 2];
            m_zoneStartM ??= new float[_marshalZones + 2];

            finalDriverGridPos ??= new int[FinalSlots];
            finalDriverId ??= new int[FinalSlots];
            finalDriverTeamId ??= new int[FinalSlots];
            finalDriverRaceNumber ??= new int[FinalSlots];
            finalDriverResult ??= new string[FinalSlots];
            finalDriverLaps ??= new int[FinalSlots];
            finalBestLapTime ??= new double[FinalSlots];
            finalTotalRaceTime ??= new double[FinalSlots];
            finalPenaltyTime ??= new int[FinalSlots];
            finalNumPenalty ??= new int[FinalSlots];
            finalNumPitstops ??= new int[FinalSlots];
            finalNumPoints ??= new int[FinalSlots];
            finalNumTyreStints ??= new int[FinalSlots];
            finish_tyreStintsActual1 ??= new int[FinalSlots]; finish_tyreStintsActual2 ??= new int[FinalSlots];
            finish_tyreStintsActual3 ??= new int[FinalSlots]; finish_tyreStintsActual4 ??= new int[FinalSlots];
            finish_tyreStintsActual5 ??= new int[FinalSlots]; finish_tyreStintsActual6 ??= new int[FinalSlots];
            finish_tyreStintsActual7 ??= new int[FinalSlots]; finish_tyreStintsActual8 ??= new int[FinalSlots];
            finish_tyreStintsVisual1 ??= new int[FinalSlots]; finish_tyreStintsVisual2 ??= new int[FinalSlots];
            finish_tyreStintsVisual3 ??= new int[FinalSlots]; finish_tyreStintsVisual4 ??= new int[FinalSlots];
            finish_tyreStintsVisual5 ??= new int[FinalSlots]; finish_tyreStintsVisual6 ??= new int[FinalSlots];
            finish_tyreStintsVisual7 ??= new int[FinalSlots]; finish_tyreStintsVisual8 ??= new int[FinalSlots];
            finish_tyres1Typ ??= new int[FinalSlots]; finish_tyres2Typ ??= new int[FinalSlots];
            finish_tyres3Typ ??= new int[FinalSlots]; finish_tyres4Typ ??= new int[FinalSlots];
            finish_tyres5Typ ??= new int[FinalSlots]; finish_tyres6Typ ??= new int[FinalSlots];
            finish_tyres7Typ ??= new int[FinalSlots]; finish_tyres8Typ ??= new int[FinalSlots];
            finish_tyresHist1 ??= new int[FinalSlots]; finish_tyresHist2 ??= new int[FinalSlots];
            finish_tyresHist3 ??= new int[FinalSlots]; finish_tyresHist4 ??= new int[FinalSlots];
            finish_tyresHist5 ??= new int[FinalSlots]; finish_tyresHist6 ??= new int[FinalSlots];
            finish_tyresHist7 ??= new int[FinalSlots]; finish_tyresHist8 ??= new int[FinalSlots];
        }

        private static UdpClient OpenListeningClient(int listenPort)
        {
            var client = new UdpClient(AddressFamily.InterNetwork);
            try
            {
                client.Client.Bind(new IPEndPoint(IPAddress.Any, listenPort));
            }
            catch
            {
                client.Dispose();
                throw;
            }
            return client;
        }

        private void UdpReceiveLoop()
        {
            while (_udpReceiveRunning)
            {
                byte[] data;
                try
                {
                    data = receivingUdpClient.Receive(ref RemoteIpEndPoint);
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    continue; // an ICMP "port unreachable" from an earlier send; not an end
                }
                catch (Exception) when (!_udpReceiveRunning)
                {
                    break; // closed by UdpReceiveStop
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (SocketException ex)
                {
                    SimpleDebugText($"{DateTime.Now}: UDP receive stopped ({ex.SocketErrorCode})");
                    break;
                }

                ForwardUdpPacket(data);

                if (!UdpPacketHeader.TryRead(data, data.Length, out UdpPacketHeader header))
                    continue;
                if (header.PacketFormat != UdpPacketHeader.Format2020)
                    continue; // only 2020 is parsed
                int needed = UdpPacketHeader.PacketLength2020(header.PacketId);
                if (needed == 0 || data.Length < needed)
                    continue;

                try
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => HandleUdpPacket(header, data)));
                }
                catch (TaskCanceledException) { break; }
                catch (InvalidOperationException) { break; } // dispatcher shut down
            }
        }

        /// <summary>
        /// Takes over the header fields the code keeps and parses the packet. Runs on the thread
        /// that owns the windows.
        /// </summary>
        private void HandleUdpPacket(UdpPacketHeader header, byte[] data)
        {
            lengthPackage = data.Length;
            m_packetFormat = (short)header.PacketFormat;
            m_gameYear = (byte)(header.PacketFormat % 100); // the 2020 header has no year byte; its format names the year
            m_gameMajorVersion = header.GameMajorVersion;
            m_gameMinorVersion = header.GameMinorVersion;
            m_packetVersion = header.PacketVersion;
            m_packetId = header.PacketId;
            m_sessionTime = header.SessionTime;
            m_frameIdentifier = (int)header.FrameIdentifier;
            m_overallFrameIdentifier = header.FrameIdentifier;
            m_playerCarIndex_old = m_playerCarIndex;
            if (header.PlayerCarIndex < 22) // the 22 car slots of the 2020 packets (255: no player car)
            {
                m_playerCarIndex = header.PlayerCarIndex;
                m_playerCarIndexReal = header.PlayerCarIndex;
            }
            m_playerCarIndex2 = header.SecondaryPlayerCarIndex;
            if (header.SessionUID != m_sessionUID)
            {
                m_sessionUID = header.SessionUID;
                m_sessionUID_private = header.SessionUID;
                multiPublish = true; // publish this driver's name once for the new session (Udp2020, packet 4)
                // another session: let Udp2020's periodic check start the UDP state over
                if (m_sessionUID != m_sessionUID_old)
                    resetStatus = false;
            }

            try
            {
                Udp2020(data);
            }
            catch (Exception ex)
            {
                if (Interlocked.Increment(ref counterUDP_parseErrors) <= 10)
                    SimpleDebugText($"{DateTime.Now}: UDP packet {header.PacketId} not parsed: {ex.GetType().Name}: {ex.Message}");
            }
        }

        private static readonly object _forwardLock = new object();

        /// <summary>
        /// Sends a copy of the datagram to each active copy address. Copy 1 uses
        /// udp_copy_address1/port1; copy 2 uses the FanaLab address/port when that copy is active,
        /// otherwise udp_copy_address2/port2. Each keeps its UdpClient and endpoint until its
        /// address or port changes.
        /// </summary>
        private static void ForwardUdpPacket(byte[] data)
        {
            lock (_forwardLock)
            {
                if (udp_copy_active1)
                    SendCopy(data, udp_copy_address1, udp_copy_port1, ref _forwardClient1, ref _forwardEndpoint1, ref _forwardAddr1Cache, ref _forwardPort1Cache);
                if (udp_copy_active2Fanalab)
                    SendCopy(data, udp_copy_address2Fanalab, udp_copy_port2Fanalab, ref _forwardClient2, ref _forwardEndpoint2, ref _forwardAddr2Cache, ref _forwardPort2Cache);
                else if (udp_copy_active2)
                    SendCopy(data, udp_copy_address2, udp_copy_port2, ref _forwardClient2, ref _forwardEndpoint2, ref _forwardAddr2Cache, ref _forwardPort2Cache);
            }
        }

        private static void SendCopy(byte[] data, string address, int copyPort, ref UdpClient client, ref IPEndPoint endpoint, ref string addrCache, ref int portCache)
        {
            if (string.IsNullOrWhiteSpace(address) || copyPort <= 0 || copyPort > 65535)
                return;
            try
            {
                if (endpoint == null || addrCache != address || portCache != copyPort)
                {
                    if (!IPAddress.TryParse(address.Trim(), out IPAddress ip))
                        ip = Array.Find(Dns.GetHostAddresses(address.Trim()), a => a.AddressFamily == AddressFamily.InterNetwork);
                    if (ip == null)
                        return;
                    endpoint = new IPEndPoint(ip, copyPort);
                    addrCache = address;
                    portCache = copyPort;
                }
                client ??= new UdpClient(AddressFamily.InterNetwork);
                client.Send(data, data.Length, endpoint);
            }
            catch (Exception ex) when (ex is SocketException || ex is ArgumentException)
            {
                // a copy that cannot be sent (or a copy address that is no host name) must not stop the receive loop
            }
        }
    }
}
