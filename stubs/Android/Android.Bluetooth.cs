// Stand-in for Mono.Android's Bluetooth LE API (Android.Bluetooth, Android.Bluetooth.LE, Android.OS.ParcelUuid,
// Java.Util.UUID) and the broadcast receivers its adapter state reaches the app through: only the members the app's
// Bluetooth library calls. Behind it is a simulated radio, which the host works through Android.StandIn.Os: Bluetooth
// on and off, devices coming into and going out of range, and simulated BCP devices, each loaded from a JSON file
// (stubs/Android/devices), that answer the app's BCP frames from what they hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Java.Util;

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid value;
        UUID(Guid value) { this.value = value; }

        public static UUID FromString(string name) => new UUID(Guid.Parse(name));

        public override bool Equals(object obj) => obj is UUID other && other.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
    }
}

namespace Android.OS
{
    public sealed class ParcelUuid : Java.Lang.Object, IParcelable
    {
        public ParcelUuid(UUID uuid) { Uuid = uuid; }
        public UUID Uuid { get; }
    }
}

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) { Action = action; }
        internal string Action { get; }
    }

    // Context.RegisterReceiver (on the main thread, where broadcasts come), here beside the radio's broadcasts; the sticky
    // intent is null.
    public static class ContextReceivers
    {
        public static Intent RegisterReceiver(this Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            Radio.receivers.Add((context, receiver, filter));
            return null;
        }
    }
}

namespace Android.Bluetooth
{
    public enum State { Off = 10, TurningOn = 11, On = 12, TurningOff = 13 }

    public enum ProfileState { Disconnected = 0, Connected = 2 }

    public enum GattStatus { Success = 0, Failure = 257 }

    [Flags]
    public enum GattProperty { WriteNoResponse = 4, Write = 8, Notify = 16, Indicate = 32 }

    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionStateChanged = "android.bluetooth.adapter.action.STATE_CHANGED";

        BluetoothAdapter() { }

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public bool IsEnabled => State == State.On;
        public State State => Radio.state;

        // Null while Bluetooth is not on, as in Android.
        public BluetoothLeScanner BluetoothLeScanner => IsEnabled ? BluetoothLeScanner.Default : null;
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        readonly SimulatedDevice device;
        internal BluetoothDevice(SimulatedDevice device) { this.device = device; }

        public string Address => device.Address;
        public string Name => device.Name;

        // Null while Bluetooth is off. The attempt ends in OnConnectionStateChange: connected, or disconnected with
        // Failure when the device is out of range or holds a connection already.
        public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback)
        {
            if (!BluetoothAdapter.DefaultAdapter.IsEnabled) return null;
            var gatt = new BluetoothGatt(device, callback);
            Radio.Post(gatt.Connect);
            return gatt;
        }
    }

    public abstract class BluetoothGattCallback : Java.Lang.Object
    {
        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }
        public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }
        public virtual void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status) { }
        public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status) { }
    }

    // The phone's end of a connection. The device's GATT table is the BCP service: the app writes frames to its
    // input characteristic and gets the device's frames as notifications of its output characteristic.
    public sealed class BluetoothGatt : Java.Lang.Object
    {
        internal static readonly UUID ServiceUuid = UUID.FromString("6E400001-B5A3-F393-E0A9-E50E24DCCA9E");
        static readonly UUID ClientConfigurationUuid = UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        readonly SimulatedDevice device;
        readonly BluetoothGattService service = new BluetoothGattService(ServiceUuid);
        readonly BluetoothGattCharacteristic output;
        volatile BluetoothGattCallback callback;
        volatile bool connected;
        bool discovered, notifying, subscribed;   // subscribed: the device's client configuration of the output

        internal BluetoothGatt(SimulatedDevice device, BluetoothGattCallback callback)
        {
            this.device = device;
            this.callback = callback;
            service.Characteristics.Add(new BluetoothGattCharacteristic(UUID.FromString("6E400002-B5A3-F393-E0A9-E50E24DCCA9E"), GattProperty.Write | GattProperty.WriteNoResponse));
            service.Characteristics.Add(output = new BluetoothGattCharacteristic(UUID.FromString("6E400003-B5A3-F393-E0A9-E50E24DCCA9E"), GattProperty.Notify));
            output.descriptor = new BluetoothGattDescriptor(ClientConfigurationUuid);
        }

        // Empty until the services are discovered.
        public IList<BluetoothGattService> Services => discovered ? new List<BluetoothGattService> { service } : new List<BluetoothGattService>();

        public bool DiscoverServices() => Request(() =>
        {
            discovered = true;
            callback?.OnServicesDiscovered(this, GattStatus.Success);
        });

        // Whether the app gets the characteristic's notifications; the device sends them once its descriptor says so.
        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            if (characteristic == output) notifying = enable;
            return connected;
        }

        // The write is acknowledged, then the device takes the bytes.
        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            var value = characteristic.GetValue();
            return (characteristic.Properties & (GattProperty.Write | GattProperty.WriteNoResponse)) != 0 && Request(() =>
            {
                callback?.OnCharacteristicWrite(this, characteristic, GattStatus.Success);
                device.Receive(value);
            });
        }

        // Only the output characteristic has a descriptor: its client configuration (bit 0: notify).
        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            var value = descriptor.GetValue();
            return Request(() =>
            {
                subscribed = (value[0] & 1) != 0;
                callback?.OnDescriptorWrite(this, descriptor, GattStatus.Success);
            });
        }

        public void Disconnect() => Radio.Post(() => Drop(GattStatus.Success));

        // No callback follows; a link still up is let go.
        public void Close()
        {
            callback = null;
            Disconnect();
        }

        // False, and nothing sent, when not connected.
        bool Request(Action operation)
        {
            if (!connected) return false;
            Radio.Post(() =>
            {
                if (connected) operation();
            });
            return true;
        }

        internal void Connect()
        {
            connected = Radio.state == State.On && device.InRange && device.link == null;
            if (connected) device.Accept(this);
            callback?.OnConnectionStateChange(this, connected ? GattStatus.Success : GattStatus.Failure, connected ? ProfileState.Connected : ProfileState.Disconnected);
        }

        // The link ends: asked for, the device out of range, or Bluetooth off.
        internal void Drop(GattStatus status)
        {
            if (!connected) return;
            connected = false;
            device.link = null;
            callback?.OnConnectionStateChange(this, status, ProfileState.Disconnected);
        }

        internal void Notify(byte[] value)
        {
            if (!connected || !notifying || !subscribed) return;
            output.SetValue(value);
            callback?.OnCharacteristicChanged(this, output);
        }
    }

    public sealed class BluetoothGattService : Java.Lang.Object
    {
        internal BluetoothGattService(UUID uuid) { Uuid = uuid; }
        public UUID Uuid { get; }
        public IList<BluetoothGattCharacteristic> Characteristics { get; } = new List<BluetoothGattCharacteristic>();
    }

    public sealed class BluetoothGattCharacteristic : Java.Lang.Object
    {
        internal BluetoothGattDescriptor descriptor;
        byte[] value;

        internal BluetoothGattCharacteristic(UUID uuid, GattProperty properties) { Uuid = uuid; Properties = properties; }

        public GattProperty Properties { get; }
        public UUID Uuid { get; }

        public BluetoothGattDescriptor GetDescriptor(UUID uuid) => descriptor != null && descriptor.Uuid.Equals(uuid) ? descriptor : null;
        public byte[] GetValue() => value;
        public bool SetValue(byte[] value)
        {
            this.value = value;
            return true;
        }
    }

    public sealed class BluetoothGattDescriptor : Java.Lang.Object
    {
        byte[] value;
        internal BluetoothGattDescriptor(UUID uuid) { Uuid = uuid; }

        public static IList<byte> DisableNotificationValue => new byte[] { 0, 0 };
        public static IList<byte> EnableIndicationValue => new byte[] { 2, 0 };
        public static IList<byte> EnableNotificationValue => new byte[] { 1, 0 };

        public UUID Uuid { get; }

        public byte[] GetValue() => value;
        public bool SetValue(byte[] value)
        {
            this.value = value;
            return true;
        }
    }
}

namespace Android.Bluetooth.LE
{
    [Flags]
    public enum ScanCallbackType { AllMatches = 1, FirstMatch = 2, MatchLost = 4 }

    public abstract class ScanCallback : Java.Lang.Object
    {
        public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result) { }
    }

    public sealed class ScanFilter : Java.Lang.Object
    {
        internal ParcelUuid serviceUuid;

        public sealed class Builder : Java.Lang.Object
        {
            readonly ScanFilter filter = new ScanFilter();
            public Builder SetServiceUuid(ParcelUuid serviceUuid) { filter.serviceUuid = serviceUuid; return this; }
            public ScanFilter Build() => filter;
        }
    }

    public sealed class ScanSettings : Java.Lang.Object
    {
        internal ScanCallbackType callbackType = ScanCallbackType.AllMatches;

        public sealed class Builder : Java.Lang.Object
        {
            readonly ScanSettings settings = new ScanSettings();
            public Builder SetCallbackType(ScanCallbackType callbackType) { settings.callbackType = callbackType; return this; }
            public ScanSettings Build() => settings;
        }
    }

    public sealed class ScanRecord : Java.Lang.Object
    {
        readonly byte[] bytes;
        internal ScanRecord(byte[] bytes) { this.bytes = bytes; }
        public byte[] GetBytes() => bytes;
    }

    public sealed class ScanResult : Java.Lang.Object
    {
        internal ScanResult(BluetoothDevice device, int rssi, ScanRecord scanRecord) { Device = device; Rssi = rssi; ScanRecord = scanRecord; }
        public BluetoothDevice Device { get; }
        public int Rssi { get; }
        public ScanRecord ScanRecord { get; }
    }

    // A scan reports each device in range that passes a filter when the scan starts and when the device comes into
    // range (a device here advertises once each time), and, when asked for, each one that goes out of range.
    public sealed class BluetoothLeScanner : Java.Lang.Object
    {
        internal static readonly BluetoothLeScanner Default = new BluetoothLeScanner();
        BluetoothLeScanner() { }

        public void StartScan(IList<ScanFilter> filters, ScanSettings settings, ScanCallback callback)
        {
            EnsureOn();
            Radio.Post(() =>
            {
                Radio.scans.Add((callback, filters, settings.callbackType));
                foreach (var device in Radio.devices)
                    if (device.InRange) Radio.Report(Radio.scans[^1], device, true);
            });
        }

        public void StopScan(ScanCallback callback)
        {
            EnsureOn();
            Radio.Post(() => Radio.scans.RemoveAll(scan => scan.Callback == callback));
        }

        // Android's IllegalStateException.
        static void EnsureOn()
        {
            if (!BluetoothAdapter.DefaultAdapter.IsEnabled) throw new InvalidOperationException("BT Adapter is not turned ON");
        }
    }
}

namespace Android.StandIn
{
    // The stand-in's own (not an Android API): the radio around the phone, for the host to act on. Bluetooth is on at
    // start; the devices come from LoadBluetoothDevices.
    public static partial class Os
    {
        public static bool BluetoothOn => Radio.state == State.On;

        public static IReadOnlyList<SimulatedDevice> BluetoothDevices => Radio.devices;

        // The devices of the directory's *.json files, in range, in place of those loaded before.
        public static void LoadBluetoothDevices(string directory)
        {
            var loaded = Directory.GetFiles(directory, "*.json").OrderBy(file => file).Select(file => new SimulatedDevice(file)).ToArray();
            foreach (var device in Radio.devices) device.InRange = false;
            Radio.devices = loaded;
            Radio.Post(() =>
            {
                foreach (var device in loaded) Radio.ReportToScans(device, true);
            });
        }

        // On the main thread: the adapter broadcasts each step of its state. Switching off ends the scans and the
        // connections.
        public static void SetBluetoothOn(bool on)
        {
            if (on == BluetoothOn) return;
            Radio.state = on ? State.TurningOn : State.TurningOff;
            Radio.Broadcast();
            if (!on) Radio.Post(() =>
            {
                Radio.scans.Clear();
                foreach (var device in Radio.devices) device.link?.Drop(GattStatus.Failure);
            });
            Radio.state = on ? State.On : State.Off;
            Radio.Broadcast();
        }

        // Waits until the radio has done what was asked of it so far (scan results then wait on the main thread).
        public static void WaitForRadio()
        {
            Task pending;
            lock (Radio.gate) pending = Radio.queue;
            pending.Wait();
        }
    }

    // The radio's work runs in order on a thread of its own, where GATT callbacks come as on Android's binder thread;
    // scan results go to the main thread, as broadcasts do.
    static class Radio
    {
        internal static volatile State state = State.On;
        internal static SimulatedDevice[] devices = new SimulatedDevice[0];
        internal static readonly List<(ScanCallback Callback, IList<ScanFilter> Filters, ScanCallbackType Type)> scans = new List<(ScanCallback, IList<ScanFilter>, ScanCallbackType)>();
        internal static readonly List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();
        internal static readonly object gate = new object();
        internal static Task queue = Task.CompletedTask;

        internal static void Post(Action action)
        {
            lock (gate) queue = queue.ContinueWith(_ => action(), TaskScheduler.Default);
        }

        internal static void ReportToScans(SimulatedDevice device, bool found)
        {
            foreach (var scan in scans) Report(scan, device, found);
        }

        // Every simulated device advertises the BCP service, which a filter may ask for.
        internal static void Report((ScanCallback Callback, IList<ScanFilter> Filters, ScanCallbackType Type) scan, SimulatedDevice device, bool found)
        {
            if (scan.Filters.Count > 0 && !scan.Filters.Any(filter => filter.serviceUuid == null || filter.serviceUuid.Uuid.Equals(BluetoothGatt.ServiceUuid))) return;
            var type = !found ? ScanCallbackType.MatchLost : (scan.Type & ScanCallbackType.FirstMatch) != 0 ? ScanCallbackType.FirstMatch : ScanCallbackType.AllMatches;
            var result = device.Advertisement();
            if (found || (scan.Type & ScanCallbackType.MatchLost) != 0) Os.Post(() => scan.Callback.OnScanResult(type, result));
        }

        // Receivers read the new state from the adapter.
        internal static void Broadcast()
        {
            var intent = new Intent(BluetoothAdapter.ActionStateChanged);
            foreach (var (context, receiver, filter) in receivers.ToArray())
                if (filter.Action == intent.Action) receiver.OnReceive(context, intent);
        }
    }

    // A BCP device (the stand-in's own). It holds its parameters as bytes per index and sub-index, as its JSON file
    // gives them (an index without sub-indices is one hex string; an index with them is the sub-indices' bytes in
    // sub-index order), and keeps what the app writes. It decodes nothing but frames, the system command (index 2)
    // and the user level and password fields of the device management record (index 64, sub-indices 1-3).
    public sealed class SimulatedDevice
    {
        const byte StartOfFrame = 0x0F, EndOfFrame = 0xF0, App = 0x01, Platform = 0x02;
        const int SystemCommandIndex = 2, DeviceManagementIndex = 64, LowestUserLevel = 1, CompanyId = 974, NotificationSize = 20;
        // Error codes of the protocol (IO-Link's).
        const ushort IndexNotAvailable = 0x8011, SubIndexNotAvailable = 0x8012, AccessDenied = 0x8023, ValueOutOfRange = 0x8030,
            LengthOverrun = 0x8033, LengthUnderrun = 0x8034, FunctionNotAvailable = 0x8035;

        readonly BluetoothDevice bluetoothDevice;
        readonly int deviceId;
        readonly Dictionary<int, SortedDictionary<int, byte[]>> factory = new Dictionary<int, SortedDictionary<int, byte[]>>();
        readonly HashSet<int> readOnly;
        readonly byte[] processDataIn;
        readonly List<byte[]> events;
        readonly Dictionary<int, byte[]> factoryPasswords = new Dictionary<int, byte[]>();
        readonly DateTime loaded = DateTime.UtcNow;
        readonly List<byte> received = new List<byte>();
        Dictionary<int, SortedDictionary<int, byte[]>> parameters, saved;
        Dictionary<int, byte[]> passwords;
        byte[] processDataOut;
        int userLevel;
        volatile bool inRange = true;
        internal BluetoothGatt link;

        internal SimulatedDevice(string file)
        {
            var root = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            Name = root.GetProperty("name").GetString();
            Rssi = root.GetProperty("rssi").GetInt32();
            deviceId = root.GetProperty("deviceId").GetInt32();
            foreach (var index in root.GetProperty("parameters").EnumerateObject())
            {
                var subIndices = factory[int.Parse(index.Name)] = new SortedDictionary<int, byte[]>();
                if (index.Value.ValueKind == JsonValueKind.String) subIndices[0] = Hex(index.Value);
                else foreach (var subIndex in index.Value.EnumerateObject()) subIndices[int.Parse(subIndex.Name)] = Hex(subIndex.Value);
            }
            readOnly = root.GetProperty("readOnly").EnumerateArray().Select(index => index.GetInt32()).ToHashSet();
            processDataIn = Hex(root.GetProperty("processDataIn"));
            processDataOut = Hex(root.GetProperty("processDataOut"));
            events = root.GetProperty("events").EnumerateArray().Select(Hex).ToList();
            foreach (var password in root.GetProperty("passwords").EnumerateObject()) factoryPasswords[int.Parse(password.Name)] = Encoding.UTF8.GetBytes(password.Value.GetString());
            parameters = Copy(factory);
            saved = Copy(factory);
            passwords = new Dictionary<int, byte[]>(factoryPasswords);

            // A locally administered address of the file's name (FNV-1a).
            uint hash = 2166136261;
            foreach (char c in Path.GetFileName(file)) hash = (hash ^ c) * 16777619;
            Address = "02:00:" + string.Join(":", BitConverter.GetBytes(hash).Select(b => b.ToString("X2")));
            bluetoothDevice = new BluetoothDevice(this);
        }

        public string Name { get; }
        public string Address { get; }
        public int Rssi { get; }
        public bool IsConnected => link != null;
        // Its pending events; what it holds at an index (its sub-indices in order), as written or, with saved, as last saved.
        public IReadOnlyList<byte[]> Events => events;
        public byte[] Stored(int index, bool saved = false) => WholeIndex((saved ? this.saved : parameters)[index]);

        // Going out of range ends the connection; scans report the device found or lost.
        public bool InRange
        {
            get => inRange;
            set
            {
                if (inRange == value) return;
                inRange = value;
                Radio.Post(() =>
                {
                    if (!value) link?.Drop(GattStatus.Failure);
                    Radio.ReportToScans(this, value);
                });
            }
        }

        // Flags, the BCP service (its UUID's bytes in reverse), the maker's company id (little-endian) with the
        // 24-bit device id (big-endian) as manufacturer data, and the name.
        internal ScanResult Advertisement()
        {
            var record = new List<byte> { 2, 0x01, 0x06, 17, 0x07 };
            record.AddRange(Enumerable.Reverse(Guid.Parse(BluetoothGatt.ServiceUuid.ToString()).ToByteArray(true)));
            record.AddRange(new byte[] { 6, 0xFF, CompanyId & 0xFF, CompanyId >> 8, (byte)(deviceId >> 16), (byte)(deviceId >> 8), (byte)deviceId });
            var name = Encoding.UTF8.GetBytes(Name);
            record.AddRange(new[] { (byte)(name.Length + 1), (byte)0x09 }.Concat(name));
            return new ScanResult(bluetoothDevice, Rssi, new ScanRecord(record.ToArray()));
        }

        // A new connection starts at the lowest user level.
        internal void Accept(BluetoothGatt gatt)
        {
            link = gatt;
            received.Clear();
            userLevel = LowestUserLevel;
        }

        // Frames may come in pieces: SOF, SIZE (6..253), SIZE bytes more, the last two before EOF the CRC over SIZE to
        // the data. A frame that does not hold together loses its SOF and the search goes on after it.
        internal void Receive(byte[] bytes)
        {
            received.AddRange(bytes);
            while (true)
            {
                int start = received.IndexOf(StartOfFrame);
                received.RemoveRange(0, start < 0 ? received.Count : start);
                if (received.Count < 2) return;
                int size = received[1];
                if (size >= 6 && size <= 253 && received.Count < size + 2) return;
                var frame = received.Take(size + 2).ToArray();
                if (size < 6 || size > 253 || frame[^1] != EndOfFrame || Crc(frame[1..^3]) != (frame[^3] << 8 | frame[^2]))
                {
                    received.RemoveAt(0);
                    continue;
                }
                received.RemoveRange(0, frame.Length);
                Answer(frame[4], frame[5..^3]);
            }
        }

        // CRC-16/CCITT: polynomial 0x1021, most significant bit first, starting at 0xFFFF.
        static int Crc(IEnumerable<byte> bytes)
        {
            int crc = 0xFFFF;
            foreach (var b in bytes)
            {
                crc ^= b << 8;
                for (int i = 0; i < 8; i++) crc = (crc & 0x8000) != 0 ? (crc << 1 ^ 0x1021) & 0xFFFF : crc << 1 & 0xFFFF;
            }
            return crc;
        }

        // The reply's control byte is the request's next step, flagged (bit 7) while events are pending.
        void Answer(byte control, byte[] data)
        {
            int index = data.Length >= 2 ? data[0] << 8 | data[1] : 0;
            byte[] reply;
            switch (control & 0x7F)
            {
                case 0x29: reply = GetIndex(index); break;
                case 0x2D: reply = SetIndex(index, data[4..]); break;
                case 0x31: reply = GetSubIndex(index, data[2]); break;
                case 0x35: reply = SetSubIndex(index, data[2], data[5..]); break;
                case 0x49: reply = SetOutput(data); break;
                case 0x69: reply = GetEvent(); break;
                case 0x6D: reply = ClearEvent(data); break;
                default: return;
            }
            Send((byte)((control & 0x7F) + 1 | (events.Count > 0 ? 0x80 : 0)), reply);
        }

        // Replies start with the index (and sub-index); a value follows with its bit length, an error with its code.
        byte[] GetIndex(int index) => parameters.TryGetValue(index, out var subIndices)
            ? Reply(index, -1, Value(WholeIndex(subIndices)))
            : Reply(index, -1, Word(IndexNotAvailable));

        byte[] GetSubIndex(int index, int subIndex) => !parameters.TryGetValue(index, out var subIndices) ? Reply(index, subIndex, Word(IndexNotAvailable))
            : subIndices.TryGetValue(subIndex, out var value) ? Reply(index, subIndex, Value(value)) : Reply(index, subIndex, Word(SubIndexNotAvailable));

        byte[] SetIndex(int index, byte[] value)
        {
            ushort error = Write(index, null, value);
            if (error == 0 && index == SystemCommandIndex) error = SystemCommand(value[0]);
            return error == 0 ? Reply(index, -1) : Reply(index, -1, Word(error));
        }

        byte[] SetSubIndex(int index, int subIndex, byte[] value)
        {
            ushort error = Write(index, subIndex, value);
            return error == 0 ? Reply(index, subIndex) : Reply(index, subIndex, Word(error));
        }

        // A value written to a whole index is cut into its sub-indices' lengths.
        ushort Write(int index, int? subIndex, byte[] value)
        {
            if (!parameters.TryGetValue(index, out var subIndices)) return IndexNotAvailable;
            if (readOnly.Contains(index)) return AccessDenied;
            if (subIndex != null && !subIndices.ContainsKey(subIndex.Value)) return SubIndexNotAvailable;
            int length = subIndex != null ? subIndices[subIndex.Value].Length : subIndices.Values.Sum(bytes => bytes.Length);
            if (value.Length != length) return value.Length > length ? LengthOverrun : LengthUnderrun;
            if (subIndex != null) subIndices[subIndex.Value] = value;
            else
            {
                int offset = 0;
                foreach (var key in subIndices.Keys.ToList())
                {
                    int end = offset + subIndices[key].Length;
                    subIndices[key] = value[offset..end];
                    offset = end;
                }
            }
            return 0;
        }

        // Resets bring back the saved parameters and the lowest user level (the app ends the session after them).
        // A user level change checks the level's password; a password change needs the level logged in and the
        // password twice; a passwords reset needs the highest level's password and brings back those of the file.
        ushort SystemCommand(byte command)
        {
            var management = parameters[DeviceManagementIndex];
            int level = management[1][0];
            var password = Text(management[2]);
            switch (command)
            {
                case 0x80:
                case 0x81:
                    parameters = Copy(saved);
                    userLevel = LowestUserLevel;
                    return 0;
                case 0x82:
                    parameters = Copy(factory);
                    saved = Copy(factory);
                    return 0;
                case 0xA0:
                    if (!passwords.TryGetValue(level, out var expected)) return ValueOutOfRange;
                    if (!password.SequenceEqual(expected)) return AccessDenied;
                    userLevel = level;
                    return 0;
                case 0xA1:
                    if (!passwords.ContainsKey(level)) return ValueOutOfRange;
                    if (level > userLevel) return AccessDenied;
                    if (!password.SequenceEqual(Text(management[3]))) return ValueOutOfRange;
                    passwords[level] = password;
                    return 0;
                case 0xA2:
                    saved = Copy(parameters);
                    return 0;
                case 0xA3:
                    if (!password.SequenceEqual(passwords[passwords.Keys.Max()])) return AccessDenied;
                    passwords = new Dictionary<int, byte[]>(factoryPasswords);
                    return 0;
                default:
                    return FunctionNotAvailable;
            }
        }

        // Takes the output data when the request has any; answers with the output and the input data, each after its
        // bit length. The input's first byte counts on by one a second.
        byte[] SetOutput(byte[] data)
        {
            if (data[0] > 0) processDataOut = data[1..];
            var input = (byte[])processDataIn.Clone();
            input[0] += (byte)(int)(DateTime.UtcNow - loaded).TotalSeconds;
            return new[] { (byte)(processDataOut.Length * 8) }.Concat(processDataOut).Append((byte)(input.Length * 8)).Concat(input).ToArray();
        }

        // Up to five pending events, each its qualifier and code.
        byte[] GetEvent() => new[] { (byte)Math.Min(events.Count, 5) }.Concat(events.Take(5).SelectMany(e => e)).ToArray();

        byte[] ClearEvent(byte[] data)
        {
            for (int i = 0; i < data[0]; i++) events.RemoveAll(e => e[1] == data[1 + 2 * i] && e[2] == data[2 + 2 * i]);
            return new byte[0];
        }

        // A frame from the device to the app, notified in pieces of the default ATT payload.
        void Send(byte control, byte[] data)
        {
            var frame = new List<byte> { (byte)(data.Length + 6), Platform, App, control };
            frame.AddRange(data);
            int crc = Crc(frame);
            frame.Insert(0, StartOfFrame);
            frame.AddRange(new[] { (byte)(crc >> 8), (byte)crc, EndOfFrame });
            for (int i = 0; i < frame.Count; i += NotificationSize) link?.Notify(frame.GetRange(i, Math.Min(NotificationSize, frame.Count - i)).ToArray());
        }

        static byte[] Reply(int index, int subIndex, byte[] rest = null)
        {
            var reply = new List<byte> { (byte)(index >> 8), (byte)index };
            if (subIndex >= 0) reply.Add((byte)subIndex);
            return reply.Concat(rest ?? new byte[0]).ToArray();
        }

        static byte[] Value(byte[] value) => Word(value.Length * 8).Concat(value).ToArray();
        static byte[] Word(int value) => new[] { (byte)(value >> 8), (byte)value };
        static byte[] WholeIndex(SortedDictionary<int, byte[]> subIndices) => subIndices.Values.SelectMany(bytes => bytes).ToArray();
        static byte[] Hex(JsonElement element) => Convert.FromHexString(element.GetString());

        // A string field without its zero padding.
        static byte[] Text(byte[] field) => field[..(Array.FindLastIndex(field, b => b != 0) + 1)];

        static Dictionary<int, SortedDictionary<int, byte[]>> Copy(Dictionary<int, SortedDictionary<int, byte[]>> parameters) =>
            parameters.ToDictionary(index => index.Key, index => new SortedDictionary<int, byte[]>(index.Value));
    }
}
