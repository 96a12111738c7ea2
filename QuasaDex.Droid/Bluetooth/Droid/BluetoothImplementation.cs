/*
 * Wraps the default Android Bluetooth adapter and maps its state onto the shared BluetoothState
 * values. It also turns the system's state-change broadcasts into the StateChanged event. The
 * constructor registers a receiver that holds this instance; on each broadcast the receiver
 * re-reads State, rather than reading the intent, and raises the event with that value.
 */
using System;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using QuasaDex.Bluetooth.Core;

namespace QuasaDex.Bluetooth.Droid
{
    /// <summary>
    /// The phone's Bluetooth adapter. Android broadcasts each change of its state.
    /// </summary>
    public class BluetoothImplementation : IBluetoothImplementation
    {
        private readonly BluetoothAdapter _bluetoothAdapter;

        public BluetoothImplementation()
        {
            _bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            Adapter = new Adapter(_bluetoothAdapter);
            // The receiver is registered on the application context, so broadcasts do not depend
            // on any activity; it keeps a reference to this instance in order to raise its event.
            Application.Context.RegisterReceiver(new StateChangedReceiver(this), new IntentFilter(BluetoothAdapter.ActionStateChanged));
        }

        public event EventHandler<BluetoothStateChangedArgs> StateChanged;

        public IAdapter Adapter { get; }

        /// <summary>
        /// False on a phone without Bluetooth, which has no adapter.
        /// </summary>
        public bool IsAvailable => _bluetoothAdapter != null;

        public bool IsOn => IsAvailable && _bluetoothAdapter.IsEnabled;

        public BluetoothState State
        {
            get
            {
                // This check comes first so that a phone with no adapter never touches the null
                // field.
                if (!IsAvailable)
                {
                    return BluetoothState.Unavailable;
                }

                switch (_bluetoothAdapter.State)
                {
                    case Android.Bluetooth.State.On:
                        return BluetoothState.PoweredOn;
                    case Android.Bluetooth.State.TurningOn:
                        return BluetoothState.TurningOn;
                    case Android.Bluetooth.State.TurningOff:
                        return BluetoothState.TurningOff;
                    // Off, and any state not listed above, both count as powered off.
                    default:
                        return BluetoothState.PoweredOff;
                }
            }
        }

        /// <summary>
        /// The adapter already holds the new state when the broadcast arrives.
        /// </summary>
        private class StateChangedReceiver : BroadcastReceiver
        {
            private readonly BluetoothImplementation _bluetooth;

            public StateChangedReceiver(BluetoothImplementation bluetooth)
            {
                _bluetooth = bluetooth;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                var state = _bluetooth.State;
                Trace.Message("Bluetooth state changed to {0}", state);
                // With no subscribers the null-conditional call does nothing.
                _bluetooth.StateChanged?.Invoke(_bluetooth, new BluetoothStateChangedArgs(state));
            }
        }
    }
}
