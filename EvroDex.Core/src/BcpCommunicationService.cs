/*
 * Manages one session with a BCP device at a time. SetupCommunicationWithDevice binds a BcpDevice
 * to a new BcpClient and uploads index 0 and the variables visible at the current user level into
 * the key-value repository. It then starts a background nominal-working loop that exchanges
 * process data and refreshes dynamic variables about once a second. DownloadToDevice writes the
 * staged edits held by the master cache service, either as whole arrays or per index or subindex,
 * and removes each change once its write succeeds. An optional cyclic upload loop re-reads the
 * variables about every five seconds, and device commands go through one path of device-management
 * writes followed by a system command. Notifications are raised through the main thread
 * dispatcher, and TearDownCommunicationWithDevice stops both loops and clears the session state so
 * that setup can run again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform.Core;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
    public class BcpCommunicationService : IBcpCommunicationService
    {
        private const string MvxTraceTag = "BcpComm";
        /// <summary>
        /// Index 0 holds the device id in three consecutive UInteger8 subindices starting at this
        /// one, with the most significant byte first. GetDeviceIdFromIndexZero combines them.
        /// </summary>
        private const int CsddIndexZeroDeviceIdMSBSubIndex = 10;
        private const int CsddIndexZeroDeviceIdNumberOfBytes = 3;
        /// <summary>
        /// Minimum period of one cyclic upload cycle. DelayIfNecessary waits only for the part of
        /// this period that the upload itself did not use.
        /// </summary>
        private const int CyclicUploadDelayInMilliseconds = 5000;
        /// <summary>
        /// Minimum period of one nominal-working cycle, which is one process data exchange plus the
        /// dynamic variable poll.
        /// </summary>
        private const int NominalWorkingDelayInMilliseconds = 1000;

        private readonly INMValueReferenceService _valueReferenceService;
        private readonly INMCsddVariableValueDefinitionQueryService _variableQueryService;
        private readonly ICsddProcessDataService _processDataService;
        private readonly INMKeyValueRepositoryService _keyValueRepositoryService;
        private readonly IBcpValueMappingService _valueMappingService;
        private readonly IMvxMainThreadDispatcher _mainThreadDispatcher;

        private readonly INMMasterCacheService _masterCacheService;

        /// <summary>
        /// Session state. _bcpClient being non-null marks an open session: setup refuses to start
        /// while it is set, and teardown does nothing while it is null.
        /// </summary>
        private BcpDevice _bcpDevice;
        private BcpClient _bcpClient;
        private ICtxDevice _ctxDevice;

        /// <summary>
        /// The nominal-working loop's cancellation source and task. StartNominalWorking sets both
        /// together and StopNominalWorking clears both together, and IsNominalWorkingActive needs
        /// both to be non-null.
        /// </summary>
        private System.Threading.CancellationTokenSource _nominalWorkingCts;
        private Task _nominalWorkingTask;

        /// <summary>
        /// The cyclic upload loop's source and task, with the same paired set-and-clear rule as the
        /// nominal-working pair.
        /// </summary>
        private System.Threading.CancellationTokenSource _cyclicUploadCts;
        private Task _cyclicUploadTask;

        /// <summary>
        /// Set before the reset, factory-restore, password-change, parameter-saving and
        /// password-reset commands, so that the link loss they cause is not reported as unexpected.
        /// Only teardown clears it again.
        /// </summary>
        private bool _expectDeviceDisconnection;

        public BcpCommunicationService(INMValueReferenceService valueReferenceService,
                                       INMCsddVariableValueDefinitionQueryService variableQueryService,
                                       ICsddProcessDataService processDataService,
                                       IBcpValueMappingService valueMappingService,
                                       INMKeyValueRepositoryService keyValueRepositoryService,
                                       IMvxMainThreadDispatcher mainThreadDispatcher,
                                       INMMasterCacheService masterCacheService)
        {
            _valueReferenceService = valueReferenceService;
            _variableQueryService = variableQueryService;
            _processDataService = processDataService;
            _valueMappingService = valueMappingService;
            _keyValueRepositoryService = keyValueRepositoryService;
            _mainThreadDispatcher = mainThreadDispatcher;
            _masterCacheService = masterCacheService;
        }
        
        /// <summary>
        /// Decides which variables are uploaded, written and polled. It starts at Observer in each
        /// session, returns to Observer at teardown, and changes only after SendUserLevelChange
        /// completes without an exception.
        /// </summary>
        public UserLevel UserLevel { get; private set; }

        private bool IsNominalWorkingActive => _nominalWorkingCts != null && _nominalWorkingTask != null;

        #region IBcpCommunicationService

        /// <summary>
        /// Throws BcpCommunicationBusyException while a client exists. If the startup upload
        /// throws, the client and the disconnection subscription stay in place, so
        /// TearDownCommunicationWithDevice must run before setup can be called again.
        /// </summary>
        public async Task SetupCommunicationWithDevice(BcpDevice bcpDevice, ICtxDevice ctxDevice)
        {
            if (_bcpClient != null)
            {
                throw new BcpCommunicationBusyException("The service is already communicating to " +
                                                        "another device, tear down the communication and try again.");
            }
            
            _bcpDevice = bcpDevice;
            // The handler is attached before the client is created and removed in
            // TearDownCommunicationWithDevice.
            _bcpDevice.DeviceDisconnected += OnDeviceDisconnected;
            _bcpClient = new BcpClient(_bcpDevice);
            MvvmCross.Platform.Mvx.TaggedTrace(MvxTraceTag, "Created {1} for device {0}", _bcpDevice.LogIdentifier, _bcpClient.LogIdentifier);
            _ctxDevice = ctxDevice;
            // Every new session starts at Observer, so the startup upload reads only the variables
            // visible at that level.
            UserLevel = UserLevel.Observer;

            // The startup upload runs to completion before the loop starts, so the two never share
            // the client at the same time during setup. Nominal working begins only if the upload
            // and its device id check succeed.
            await SendStartupSequence();
            await StartNominalWorking();
        }

        /// <summary>
        /// True only while a client and a device description are set and the nominal loop has been
        /// started. Whether cyclic upload runs has no effect on it.
        /// </summary>
        public bool IsCommunicationWithADeviceActive => _bcpClient != null 
                                                        && _ctxDevice != null
                                                        && IsNominalWorkingActive;

        public ICtxDevice CurrentDeviceCsdd => _ctxDevice;
        
        /// <summary>
        /// Does nothing without a session. Cyclic upload is stopped before nominal working, but
        /// both stops only cancel the loops and do not wait for their tasks, so a cycle already
        /// running may still be in progress when the fields below are cleared.
        /// </summary>
        public async Task TearDownCommunicationWithDevice()
        {
            if (_bcpClient != null)
            {
                if (IsCyclicUploadFromDeviceActive)
                {
                    await StopCyclicUploadFromDevice();
                }
            
                if (IsNominalWorkingActive)
                {
                    await StopNominalWorking();
                }

                // Drops every value read from this device, so the next session starts from an
                // empty repository.
                _keyValueRepositoryService.Clear();
                UserLevel = UserLevel.Observer;
                _bcpClient = null;
                // Cleared so that a flag set by a reset or save command does not hide unexpected
                // disconnections in the next session.
                _expectDeviceDisconnection = false;
                _ctxDevice = null;
                _bcpDevice.DeviceDisconnected -= OnDeviceDisconnected;
                _bcpDevice = null;
            }
        }
        
        #region Up- and Download

        /// <summary>
        /// Sends only the changes that the current user level may write. Whole-array writes go
        /// first, then per-index and per-subindex writes. A failing write throws and leaves that
        /// change and all later ones staged, because each change is removed from the master cache
        /// only after its write succeeds.
        /// </summary>
        public async Task DownloadToDevice()
        {
            IDictionary<IValueDefinition, IList<StagedValueChangeModel>> setIndexChangesForComplexTypes;
            IList<StagedValueChangeModel> simpleChanges;

            GetGroupedChanges(UserLevel, out setIndexChangesForComplexTypes, out simpleChanges);

            await DownloadSetIndexChangesForComplexTypesToDevice(setIndexChangesForComplexTypes).ConfigureAwait(false);
            await DownloadSimpleChangesToDevice(simpleChanges).ConfigureAwait(false);
        }

        /// <summary>
        /// Divides the changes in the master cache service into those that are simple and those that have complex datatypes.
        /// </summary>
        /// <remarks>
        /// The definition of whether a value is complex is well-defined, see <see cref="IsComplexChange"/>.
        /// </remarks>
        private void GetGroupedChanges(UserLevel userLevel,
                                       out IDictionary<IValueDefinition, IList<StagedValueChangeModel>> setIndexChangesForComplexTypes,
                                       out IList<StagedValueChangeModel> simpleChanges)
        {
            // Changes whose reference is not in the writable list for this level, or is not a
            // VariableValueReference, are put in neither output and remain in the master cache
            // untouched.
            setIndexChangesForComplexTypes = new Dictionary<IValueDefinition, IList<StagedValueChangeModel>>();
            simpleChanges = new List<StagedValueChangeModel>();
            IList<VariableValueReference> writableVariableRefs = _variableQueryService.GetAllWritableVariableRefsForUserLevel(_ctxDevice, userLevel);

            foreach (StagedValueChangeModel stagedValueChange in _masterCacheService.GetAllChanges())
            {
                IValueReference valueReference = _valueReferenceService.GetValueReference(stagedValueChange.ValueReferenceUniqueId);

                if (writableVariableRefs.Any(x => x.Equals(valueReference)))
                {
                    VariableValueReference variableValueRef = valueReference as VariableValueReference;

                    if (variableValueRef != null)
                    {
                        // Changes are grouped by the definition returned here. Changes whose
                        // definitions compare equal share one list and are later written together
                        // in a single request.
                        IValueDefinition valueDefinition = _variableQueryService.GetValueDefinition(_ctxDevice, variableValueRef);
                        if (IsComplexChange(valueDefinition))
                        {
                            if (!setIndexChangesForComplexTypes.ContainsKey(valueDefinition))
                            {
                                setIndexChangesForComplexTypes[valueDefinition] = new List<StagedValueChangeModel>();
                            }

                            setIndexChangesForComplexTypes[valueDefinition].Add(stagedValueChange);
                        }
                        else
                        {
                            simpleChanges.Add(stagedValueChange);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method indicates if a change to the value definition is handled as complex or as simple.
        /// By definition the changes are applied accordingly:
        /// * Records are complex if their SubIndexAccessSupported flag is false or unset.
        /// * Arrays are complex if their SubIndexAccessSupported flag is false or unset.
        /// </summary>
        private bool IsComplexChange(IValueDefinition valueDefinition)
        {
            // A definition whose Datatype is Array or Record but does not implement the matching
            // interface is treated as simple.
            return IsArrayDefinitionChangeWithoutSubIndexAccessSupport(valueDefinition)
                   || IsRecordDefinitionChangeWithoutSubIndexAccessSupport(valueDefinition);
        }

        private bool IsArrayDefinitionChangeWithoutSubIndexAccessSupport(IValueDefinition valueDefinition)
        {
            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Array)
            {
                IArrayValueDefinition arrayValueDefinition = valueDefinition as IArrayValueDefinition;
                if (arrayValueDefinition != null)
                {
                    return !arrayValueDefinition.SubIndexAccessSupported;
                }
            }

            return false;
        }

        private bool IsRecordDefinitionChangeWithoutSubIndexAccessSupport(IValueDefinition valueDefinition)
        {
            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Record)
            {
                IRecordValueDefinition recordValueDefinition = valueDefinition as IRecordValueDefinition;
                if (recordValueDefinition != null)
                {
                    return !recordValueDefinition.SubIndexAccessSupported;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes each array without subindex access as one SetIndex request that carries every
        /// element. Example: a 4-element array with staged changes at subindices 2 and 4 sends
        /// those two staged values, the stored values for 1 and 3, and the array's DefaultValue for
        /// any of them that has no stored value.
        /// </summary>
        private async Task DownloadSetIndexChangesForComplexTypesToDevice(IDictionary<IValueDefinition, IList<StagedValueChangeModel>> setIndexChangesForComplexTypes)
        {
            foreach (var definitionAndChanges in setIndexChangesForComplexTypes)
            {
                // Throws before anything is sent for this record. Arrays handled in earlier
                // iterations have already been written and removed from the cache, while this
                // record's changes and those of later definitions stay staged.
                if (definitionAndChanges.Key.DatatypeDefinition.Datatype == Datatype.Record)
                {
                    throw new NotImplementedException("Saving of records with SubIndexAccessSupported == false is not supported");
                }

                if (definitionAndChanges.Key.DatatypeDefinition.Datatype == Datatype.Array)
                {
                    IArrayValueDefinition arrayValueDefinition = definitionAndChanges.Key as IArrayValueDefinition;
                    if (arrayValueDefinition != null)
                    {
                        VariableValueReference variableValueReference = arrayValueDefinition.ValueReference as VariableValueReference;
                        Dictionary<byte, object> subIndexAndValueDic = new Dictionary<byte, object>();
                        foreach (StagedValueChangeModel stagedValueChange in definitionAndChanges.Value)
                        {
                            // Each staged change is for one element and is keyed by its SubIndex.
                            // A later change for the same subindex overwrites an earlier one in
                            // the dictionary.
                            var index = _valueReferenceService.GetValueReference(stagedValueChange.ValueReferenceUniqueId).SubIndex.Value;
                            subIndexAndValueDic[index] = stagedValueChange.Value;
                        }

                        // Elements are numbered from 1 to NumberOfArrayElements inclusive. Every
                        // gap is filled, so the request always carries the complete array.
                        for (int i = 1; i <= arrayValueDefinition.NumberOfArrayElements; i++)
                        {
                            if (!subIndexAndValueDic.ContainsKey((byte)i))
                            {
                                object value = null;
                                if (_keyValueRepositoryService.TryGetStoredVariableValue(arrayValueDefinition.GetValueReferenceForSubIndex((byte)i), out value))
                                {
                                    subIndexAndValueDic[(byte)i] = value;
                                }
                                else
                                {
                                    subIndexAndValueDic[(byte)i] = arrayValueDefinition.DefaultValue;
                                }
                            }
                        }

                        BcpArray bcpArray = _valueMappingService.CreateArrayWithValues(arrayValueDefinition, subIndexAndValueDic);
                        // The whole array is sent as one index, using the array's total bit length
                        // rather than the element size.
                        BcpSetIndexRequest bcpRequest = BcpSetIndexRequest.CreateRequest(variableValueReference.Index, (ushort)arrayValueDefinition.DatatypeDefinition.BitLength, bcpArray);
                        var response = await _bcpClient.SendRequest(bcpRequest).ConfigureAwait(false);
                        if (!response.Success)
                        {
                            throw new BcpCommunicationException(response.Error, response.Error + "Error occured on sending change for value at: " + variableValueReference);
                        }
                    }
                }

                // Staged changes for this definition leave the master cache only after the
                // whole-array write has succeeded.
                foreach (StagedValueChangeModel stagedValueChange in definitionAndChanges.Value)
                {
                    _masterCacheService.RemoveChange(stagedValueChange);
                }
            }
        }

        /// <summary>
        /// Sends one request per simple change. A change without a subindex becomes a SetIndex
        /// request sized by the variable's bit length. A change with a subindex becomes a
        /// SetSubIndex request sized by the record item's bit length or the array element type's
        /// bit length.
        /// </summary>
        private async Task DownloadSimpleChangesToDevice(IList<StagedValueChangeModel> simpleChanges)
        {
            foreach (StagedValueChangeModel change in simpleChanges)
            {
                VariableValueReference variableValueReference = _valueReferenceService.GetValueReference(change.ValueReferenceUniqueId) as VariableValueReference;

                IValueDefinition valueDefinition = _variableQueryService.GetValueDefinition(_ctxDevice, variableValueReference);
                BcpResponse response = null;

                if (!variableValueReference.SubIndex.HasValue)
                {
                    IBcpMessageDataConvertible bcpDatatypeValue = _valueMappingService.GetBcpMessageDataConvertibleFromValueBasedOnSimpleDatatype(change.Value, valueDefinition.DatatypeDefinition.Datatype, valueDefinition.DatatypeDefinition.BitLength);
                    BcpSetIndexRequest bcpRequest = BcpSetIndexRequest.CreateRequest(variableValueReference.Index, (ushort)valueDefinition.DatatypeDefinition.BitLength, bcpDatatypeValue);
                    response = await _bcpClient.SendRequest(bcpRequest).ConfigureAwait(false);
                }
                else
                {
                    if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Record)
                    {
                        IRecordValueDefinition recordValueDefinition = valueDefinition as IRecordValueDefinition;
                        if (recordValueDefinition != null)
                        {
                            // For a record subindex, the item's datatype and bit length decide how
                            // the value is encoded, not the record's own.
                            IRecordItemValueDefinition itemValueDefinition =
                                recordValueDefinition.FindRecordItemDefinitionForSubIndex(variableValueReference.SubIndex.Value);

                            IBcpMessageDataConvertible bcpDatatypeValue =
                                _valueMappingService.GetBcpMessageDataConvertibleFromValueBasedOnSimpleDatatype(change.Value,
                                                                                                                itemValueDefinition.DatatypeDefinition.Datatype,
                                                                                                                itemValueDefinition.DatatypeDefinition.BitLength);

                            BcpSetSubIndexRequest bcpRequest = BcpSetSubIndexRequest.CreateRequest(
                                variableValueReference.Index,
                                variableValueReference.SubIndex.Value,
                                (ushort)itemValueDefinition.DatatypeDefinition.BitLength,
                                bcpDatatypeValue);

                            response = await _bcpClient.SendRequest(bcpRequest).ConfigureAwait(false);
                        }
                    }

                    if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Array)
                    {
                        IArrayValueDefinition arrayValueDefinition = valueDefinition as IArrayValueDefinition;
                        if (arrayValueDefinition != null)
                        {
                            // For an array subindex, the value is encoded with the element
                            // subtype, so its size is that of one element.
                            IBcpMessageDataConvertible bcpDatatypeValue =
                                _valueMappingService.GetBcpMessageDataConvertibleFromValueBasedOnSimpleDatatype(change.Value,
                                                                                                                arrayValueDefinition.SubTypeDatatypeDefinition.Datatype,
                                                                                                                arrayValueDefinition.SubTypeDatatypeDefinition.BitLength);

                            BcpSetSubIndexRequest bcpRequest = BcpSetSubIndexRequest.CreateRequest(
                                variableValueReference.Index,
                                variableValueReference.SubIndex.Value,
                                (ushort)arrayValueDefinition.SubTypeDatatypeDefinition.BitLength,
                                bcpDatatypeValue);

                            response = await _bcpClient.SendRequest(bcpRequest).ConfigureAwait(false);
                        }
                    }
                }

                if (!response.Success)
                {
                    throw new BcpCommunicationException(response.Error, response.Error + "Error occured on sending change for value at: " + variableValueReference);
                }

                // Removed right after its own write succeeds, so changes sent before a later
                // failure are not sent again on the next download.
                _masterCacheService.RemoveChange(change);
            }
        }

        /// <summary>
        /// Uploads and stores all device variables that are available for the current user level.
        /// </summary>
        public async Task UploadFromDevice()
        {
            // upload index zero first (device id)
            BcpGetIndexResponse indexZeroResponse = await _bcpClient.SendRequest(BcpGetIndexRequest.CreateRequest(0))
                                                                    .ConfigureAwait(false) as BcpGetIndexResponse;
            // Index 0 is read on its own and checked first, so no other variable is uploaded from
            // a device whose id does not match.
            if (!indexZeroResponse.Success)
            {
                string errorMsg = string.Format("The BcpDevice reported an error for GetIndexRequest for index 0: {0}", indexZeroResponse.Error.Code);
                throw new BcpCommunicationException(indexZeroResponse.Error, errorMsg);
            }

            IValueDefinition indexZeroDefinition = _variableQueryService.GetValueDefinition(_ctxDevice, 0);
            BcpRecord indexZeroRecord = _valueMappingService.CreateBcpDatatype(
                indexZeroResponse.Data,
                indexZeroDefinition) as BcpRecord;

            // Anything other than a record for index 0 aborts the upload before any value is
            // stored.
            if (indexZeroRecord == null)
            {
                throw new BcpDeviceException("The BcpDevice did not return a BcpRecord for index 0");
            }

            // Stored before the id comparison, so on a mismatch the index 0 values are already in
            // the repository when the exception is thrown.
            StoreValueForVariableDefinitionToRepository(indexZeroRecord, indexZeroDefinition);

            int deviceIdFromIndexZero = GetDeviceIdFromIndexZero(indexZeroRecord);
            // The id the client reports from the device's advertisement data must equal the id in
            // index 0. Otherwise a BcpDeviceException ends the upload before the other variables
            // are requested.
            if (_bcpClient.DeviceId != deviceIdFromIndexZero)
            {
                throw new BcpDeviceException(string.Format("The BcpDevice's device id reported in its advertisement data ('{0}') did not match the device id reported in index 0 ('{1}')", _bcpClient.DeviceId, deviceIdFromIndexZero));
            }

            // upload remaining variables allowed for current user level
            IList<IValueDefinition> availableValueDefinitions = _variableQueryService.GetAllValueDefinitionsForUserLevel(_ctxDevice, UserLevel);
            await UploadValueDefinitionsFromDevice(availableValueDefinitions).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds one GetIndex request per listed definition, skipping references that are not
        /// VariableValueReferences, index 0 (already read) and write-only variables, and sends them
        /// as a single sequence. Successful responses are stored even when others fail. After every
        /// response is processed, all error codes are logged and the first error is thrown.
        /// </summary>
        private async Task UploadValueDefinitionsFromDevice(IList<IValueDefinition> valueDefinitions)
        {
            List<BcpRequest> requests = new List<BcpRequest>();
            
            foreach (IValueDefinition definition in valueDefinitions)
            {
                VariableValueReference valueReference = definition.ValueReference as VariableValueReference;
                if (valueReference != null
                    && !definition.ValueReference.IsReferencingIndex(0)
                    && definition.AccessRights != AccessRightsT.wo)  // write only values have no data to read, only to write
                {
                    requests.Add(BcpGetIndexRequest.CreateRequest(valueReference.Index));
                }
            }

            IList<BcpResponse> upstreamResponses = await _bcpClient.SendSequenceOfRequests(requests).ConfigureAwait(false);

            var bcpErrors = new List<BcpError>();
            foreach (BcpResponse response in upstreamResponses)
            {
                if (!response.Success)
                {
                    bcpErrors.Add(response.Error);
                    continue;
                }

                BcpGetIndexResponse getIndexResponse = response as BcpGetIndexResponse;

                // The definition is looked up again from the index carried in each response, so
                // storing does not depend on matching responses to the request list by position.
                IValueDefinition valueDefinitionForIndex = _variableQueryService.GetValueDefinition(_ctxDevice, getIndexResponse.Index);
                IBcpDatatype bcpDatatypeValue = _valueMappingService.CreateBcpDatatype(getIndexResponse.Data, valueDefinitionForIndex);
                StoreValueForVariableDefinitionToRepository(bcpDatatypeValue, valueDefinitionForIndex);
            }

            if (bcpErrors.Count > 0)
            {
                string bcpErrorCodes = string.Join(",", bcpErrors);
                MvvmCross.Platform.Mvx.TaggedError(MvxTraceTag, "{0} error(s) have been signaled by the BcpDevice: {1}", bcpErrors.Count, bcpErrorCodes);

                throw new BcpCommunicationException(bcpErrors[0]);
            }
        }
        
        #endregion
        
        #region Cyclic Upload

        /// <summary>
        /// Starts the loop only when none is running, and ignores the call otherwise. The returned
        /// task is already complete. The loop runs on the thread pool, and its errors reach callers
        /// only through ExceptionOccurredInCyclicUpload_OnMainThread.
        /// </summary>
        public Task StartCyclicUploadFromDevice()
        {
            if (_cyclicUploadCts == null && _cyclicUploadTask == null)
            {
                var cyclicUploadCts = _cyclicUploadCts = new System.Threading.CancellationTokenSource();
                _cyclicUploadTask = Task.Run(async () =>
                {
                    try
                    {
                        // The loop checks its own source, not the field. Once
                        // StopCyclicUploadFromDevice cancels it, the loop ends at its next check,
                        // even if a new upload has been started meanwhile.
                        while (!cyclicUploadCts.IsCancellationRequested)
                        {
                            DateTime cycleStartTime = DateTime.UtcNow;

                            // An exception from the upload leaves the loop for good. The fields
                            // stay set, so IsCyclicUploadFromDeviceActive stays true and new
                            // starts are ignored until StopCyclicUploadFromDevice is called.
                            await UploadFromDevice();
                            OnCyclicUploadFromDeviceUpdatedData();

                            // Example: an upload that took 1200 ms leaves a 3800 ms wait, so
                            // cycles start about 5000 ms apart. An upload longer than 5000 ms
                            // starts the next cycle at once.
                            await DelayIfNecessary(cycleStartTime, CyclicUploadDelayInMilliseconds);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions that occur after a stop end the loop silently.
                        if (!cyclicUploadCts.IsCancellationRequested)
                        {
                            MvvmCross.Platform.Mvx.TaggedWarning(MvxTraceTag, "An exception occurred during a cyclic transfer of nominal working: {0}", ex.Message);
                            OnExceptionOccurredInCyclicUpload(ex);
                        }
                    }
                });
            }

            return Task.FromResult(true);
        }
        public bool IsCyclicUploadFromDeviceActive => _cyclicUploadCts != null && _cyclicUploadTask != null;

        /// <summary>
        /// Cancels the loop and forgets it without waiting. An upload already in progress can still
        /// finish and raise its update event after this returns.
        /// </summary>
        public Task StopCyclicUploadFromDevice()
        {
            if (_cyclicUploadCts != null)
            {
                _cyclicUploadCts.Cancel();
                _cyclicUploadCts = null;
                _cyclicUploadTask = null;
            }

            return Task.FromResult(true);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Sends a ClearEvent request for a single event code with a default qualifier. The
        /// response is not checked, so an error reported by the device does not throw here.
        /// </summary>
        public async Task ClearEvent(ushort eventCode)
        {
            List<BcpEvent> events = new List<BcpEvent>();
            events.Add(new BcpEvent(eventCode, new BcpEvent.Qualifier()));
            BcpClearEventRequest clearEventRequest = BcpClearEventRequest.CreateRequest(events);

            await _bcpClient.SendRequest(clearEventRequest);
        }
        #endregion

        #region SendingCommands

        /// <summary>
        /// Encodes the button's value with the button's own type and bit length. It writes a
        /// subindex when the reference has one and the whole index otherwise, and throws on an
        /// unsuccessful response.
        /// </summary>
        public async Task SendCsddButtonPress(CsddButton menuButton)
        {
            IBcpMessageDataConvertible dataToSend = _valueMappingService.
                                                     GetBcpMessageDataConvertibleFromValueBasedOnSimpleDatatype(menuButton.Value, menuButton.Type, menuButton.BitLength);

            BcpRequest bcpRequest = null;
            if (menuButton.VariableValueReference.SubIndex.HasValue)
            {
                bcpRequest = BcpSetSubIndexRequest.CreateRequest(menuButton.VariableValueReference.Index, menuButton.VariableValueReference.SubIndex.Value,
                                                                      (ushort)menuButton.BitLength, dataToSend);
            }
            else
            {
                bcpRequest = BcpSetIndexRequest.CreateRequest(menuButton.VariableValueReference.Index, (ushort)menuButton.BitLength, dataToSend);
            }

            BcpResponse response = await _bcpClient.SendRequest(bcpRequest);

            if (!response.Success)
                throw new BcpCommunicationException(response.Error);
        }

        public async Task SendDeviceReset()
        {
            // Set before the command is sent, so a disconnect that happens while the command is
            // still running is already treated as expected.
            _expectDeviceDisconnection = true;
            await ExecuteSystemCommand(128);
        }

        public async Task SendApplicationReset()
        {
            _expectDeviceDisconnection = true;
            await ExecuteSystemCommand(129);
        }

        public async Task SendRestoreFactorySettings()
        {
            // SendMultiRequest supplies one token, which every request in the sequence carries:
            // the device-management writes first, then the system command.
            await _bcpClient.SendMultiRequest(async token =>
            {
                _expectDeviceDisconnection = true;
                await PrepareRestoreFactorySettings(token);
                await ExecuteSystemCommand(token, 130);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Leaves the disconnection flag unchanged, unlike the other multi-request commands.
        /// UserLevel changes only after the whole sequence succeeds, and from then on it selects
        /// what later uploads, downloads and polls use.
        /// </summary>
        public async Task SendUserLevelChange(UserLevel userLevel, string password)
        {
            await _bcpClient.SendMultiRequest(async token =>
            {
                await PrepareUserLevelChange(token, userLevel.ToCsddUserLevelValue(), password);
                await ExecuteSystemCommand(token, 160);
            }).ConfigureAwait(false);

            UserLevel = userLevel;
        }

        public async Task SendPasswordChange(UserLevel userLevel, string password, string secondPasswordEntry)
        {
            await _bcpClient.SendMultiRequest(async token =>
            {
                _expectDeviceDisconnection = true;
                await PreparePasswordChange(token, userLevel.ToCsddUserLevelValue(), password, secondPasswordEntry);
                await ExecuteSystemCommand(token, 161);
            }).ConfigureAwait(false);

            // don't change the UserLevel here, as the next sent server request will fail, because UserLevel server requests need user confirmation.
        }

        public async Task SendParameterSaving()
        {
            await _bcpClient.SendMultiRequest(async token =>
            {
                _expectDeviceDisconnection = true;
                await PrepareParameterSaving(token);
                await ExecuteSystemCommand(token, 162);
            }).ConfigureAwait(false);

            // don't change the UserLevel here, as the next sent server request will fail, because UserLevel server requests need user confirmation.
        }

        public async Task SendPasswordsReset(string password)
        {
            await _bcpClient.SendMultiRequest(async token =>
            {
                _expectDeviceDisconnection = true;
                await PreparePasswordsReset(token, password);
                await ExecuteSystemCommand(token, 163);
            }).ConfigureAwait(false);

            // don't change the UserLevel here, as the next sent server request will fail, because UserLevel server requests need user confirmation.
        }

#endregion

        #region Mvx events

        public event EventHandler ProcessDataInChanged_OnMainThread;
        public event EventHandler ProcessDataOutChanged_OnMainThread;
        public event EventHandler DynamicVariablesChanged_OnMainThread;
        public event EventHandler<BcpEventReceivedArgs> BcpEventReceived_OnMainThread;
        public event EventHandler<ExceptionEventArgs> ExceptionOccurredInNominalWorking_OnMainThread;
        
        public event EventHandler CyclicUploadFromDeviceUpdatedData_OnMainThread;
        public event EventHandler<ExceptionEventArgs> ExceptionOccurredInCyclicUpload_OnMainThread;

        public event EventHandler DeviceDisconnectedUnexpectedly_OnMainThread;

        #endregion

        #endregion

        #region private helpers
        
        /// <summary>
        /// Converts the device datatype to a native value and stores it under the definition's own
        /// reference, replacing any earlier value for that reference.
        /// </summary>
        private void StoreValueForVariableDefinitionToRepository(IBcpDatatype bcpDatatypeValue, IValueDefinition valueDefinition)
        {
            object deserializedValue = _valueMappingService.CreateNativeValue(bcpDatatypeValue);
            _keyValueRepositoryService.Set(valueDefinition.ValueReference, deserializedValue);
        }

        /// <summary>
        /// Combines subindices 10, 11 and 12 of index 0, with the first as the most significant
        /// byte. Example: bytes 0x01, 0x02 and 0x03 are shifted by 16, 8 and 0 bits, giving
        /// 0x010000 | 0x0200 | 0x03 = 0x010203 = 66051.
        /// </summary>
        private int GetDeviceIdFromIndexZero(BcpRecord indexZeroData)
        {
            int deviceId = 0;
            for (int i = 0; i < CsddIndexZeroDeviceIdNumberOfBytes; i++)
            {
                BcpUInteger8 deviceIdByte = (BcpUInteger8)indexZeroData[CsddIndexZeroDeviceIdMSBSubIndex + i].Value;
                deviceId |= deviceIdByte.Value << (8 * ((CsddIndexZeroDeviceIdNumberOfBytes - 1) - i));
            }

            return deviceId;
        }

        /// <summary>
        /// Waits only for the rest of the period. Example: a 1000 ms period and a cycle that took
        /// 300 ms give a 700 ms delay. A cycle of 1000 ms or more gives zero or a negative number,
        /// and no delay happens.
        /// </summary>
        private async Task DelayIfNecessary(DateTime startTime, int delayInMilliseconds)
        {
            TimeSpan elapsedTime = DateTime.UtcNow - startTime;
            int cycleDelay = delayInMilliseconds - (int)elapsedTime.TotalMilliseconds;
            if (cycleDelay > 0)
            {
                await Task.Delay(cycleDelay).ConfigureAwait(false);
            }
        }

        #region Startup Sequence

        /// <summary>
        /// The startup sequence is a single full upload at the session's user level, including the
        /// index 0 device id check.
        /// </summary>
        private Task SendStartupSequence()
        {
            return UploadFromDevice();
        }
        #endregion

        #region NominalWorking

        /// <summary>
        /// Follows the same single-start rule as the cyclic upload: a call while the fields are set
        /// does nothing, and the returned task is already complete.
        /// </summary>
        private Task StartNominalWorking()
        {
            if (_nominalWorkingCts == null && _nominalWorkingTask == null)
            {
                var nominalWorkingCts = _nominalWorkingCts = new System.Threading.CancellationTokenSource();
                _nominalWorkingTask = Task.Run(async () =>
                {
                    try
                    {
                        while (!nominalWorkingCts.IsCancellationRequested)
                        {
                            DateTime cycleStartTime = DateTime.UtcNow;

                            // Each cycle exchanges process data first and then polls dynamic
                            // variables. An exception from either step ends the loop, and the
                            // fields stay set until StopNominalWorking.
                            await SendAndReceiveProcessData(_ctxDevice).ConfigureAwait(false);
                            await GetDynamicVariables(_ctxDevice).ConfigureAwait(false);

                            await DelayIfNecessary(cycleStartTime, NominalWorkingDelayInMilliseconds);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are reported only while this loop has not been stopped, so errors
                        // that occur during teardown are not reported.
                        if (!nominalWorkingCts.IsCancellationRequested)
                        {
                            MvvmCross.Platform.Mvx.TaggedWarning(MvxTraceTag, "An exception occurred during a cyclic transfer of nominal working: {0}", ex.Message);
                            OnBcpNominalWorkingException(ex);
                        }
                    }
                });
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// One SetOutput request both sends the output process data and returns both output and
        /// input data. When the response's event flag is set, a GetEvent request is sent before the
        /// returned data is stored.
        /// </summary>
        private async Task SendAndReceiveProcessData(ICtxDevice ctxDevice)
        {
            IValueDefinition outDefinition = _processDataService.GetCurrentProcessDataOut(_ctxDevice);
            IValueDefinition inDefinition = _processDataService.GetCurrentProcessDataIn(_ctxDevice);
            BcpSetOutputRequest request = CreateSetOutputRequest(outDefinition);
            BcpResponse response = await _bcpClient.SendRequest(request).ConfigureAwait(false);

            BcpSetOutputResponse setOutputResponse = response as BcpSetOutputResponse;

            if (setOutputResponse.EventFlag)
            {
                await HandleBcpEvents().ConfigureAwait(false);
            }

            if (outDefinition != null)
            {
                IBcpDatatype bcpValueOut = _valueMappingService.CreateBcpDatatype(setOutputResponse.DataOutput, outDefinition);
                StoreValueForVariableDefinitionToRepository(bcpValueOut, outDefinition);
                // Once the output has been sent and its value read back, any staged edit of it is
                // dropped. The next cycle then sends the value stored from the device.
                ClearSetOutputDataFromMasterCacheService(outDefinition);
                OnProcessDataOutChanged();
            }

            if (inDefinition != null)
            {
                IBcpDatatype bcpValueIn = _valueMappingService.CreateBcpDatatype(setOutputResponse.DataInput, inDefinition);
                StoreValueForVariableDefinitionToRepository(bcpValueIn, inDefinition);
                OnProcessDataInChanged();
            }
        }

        /// <summary>
        /// Polls only the dynamic variables visible at the current level. When there are none, no
        /// request is sent and no change event is raised.
        /// </summary>
        private async Task GetDynamicVariables(ICtxDevice ctxDevice)
        {
            IList<IValueDefinition> definitions = _variableQueryService.GetAllDynamicValueDefinitionsForUserLevel(ctxDevice, UserLevel);

            if (definitions.Any())
            {
                await UploadValueDefinitionsFromDevice(definitions).ConfigureAwait(false);
                OnDynamicVariablesChanged();
            }
        }
        
        /// <summary>
        /// Cancels and forgets the loop without waiting for its task, just as
        /// StopCyclicUploadFromDevice does.
        /// </summary>
        private Task StopNominalWorking()
        {
            if (_nominalWorkingCts != null)
            {
                _nominalWorkingCts.Cancel();
                _nominalWorkingCts = null;
                _nominalWorkingTask = null;
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Builds the payload from the staged edit if there is one, otherwise from the stored
        /// value. When there is no output definition, or no value for it, an empty SetOutput
        /// request is sent instead.
        /// </summary>
        private BcpSetOutputRequest CreateSetOutputRequest(IValueDefinition processDataDefinition)
        {
            object storedValueOrChangedValue = null;
            if (processDataDefinition != null && TryGetEditedOrStoredValueForValueReference(processDataDefinition.ValueReference, out storedValueOrChangedValue))
            {
                IBcpMessageDataConvertible dataOut = _valueMappingService.GetBcpMessageDataConvertibleFromValue(processDataDefinition, storedValueOrChangedValue);

                return BcpSetOutputRequest.CreateRequest((ushort)processDataDefinition.DatatypeDefinition.BitLength, dataOut);
            }
            else
            {
                return BcpSetOutputRequest.CreateEmptyRequest();
            }
        }

        private bool TryGetEditedOrStoredValueForValueReference(IValueReference valueReference, out object storedValue)
        {
            // The master cache is checked first, so an edit that has not yet been sent takes
            // precedence over the last value read from the device.
            if (_masterCacheService.TryGetChange(valueReference, out storedValue)
                || _keyValueRepositoryService.TryGetStoredVariableValue(valueReference, out storedValue))
            {
                return true;
            }

            storedValue = null;
            return false;
        }

        private void ClearSetOutputDataFromMasterCacheService(IValueDefinition processDataDefinition)
        {
            _masterCacheService.RemoveChange(processDataDefinition.ValueReference);
        }

        /// <summary>
        /// Fetches the device's pending events with a GetEvent request and raises them on the main
        /// thread.
        /// </summary>
        private async Task HandleBcpEvents()
        {
            BcpGetEventRequest request = BcpGetEventRequest.CreateRequest();
            BcpGetEventResponse response = await _bcpClient.SendRequest(request).ConfigureAwait(false) as BcpGetEventResponse;
            
            OnBcpEventReceived(response.Events);
        }

        #endregion

        #region Commands helper

        /// <summary>
        /// Writes the application name to subindex 5 and the current UTC time to subindex 4 of the
        /// device management record, ahead of the factory-restore command.
        /// </summary>
        private async Task PrepareRestoreFactorySettings(System.Guid multiRequestToken)
        {
            BcpRecord recordValueDefinitionInstance = GetDeviceManagementRecord();

            BcpRecordValue applicationNameItem = recordValueDefinitionInstance[5];
            BcpRecordValue deviceTimeItem = recordValueDefinitionInstance[4];
            await SendDeviceManagementRequest(multiRequestToken, 5, (ushort)applicationNameItem.BitLength, new BcpString(BcpConstants.AppName, (byte)applicationNameItem.ByteLength, BcpString.BcpStringEncoding.UTF8));
            await SendDeviceManagementRequest(multiRequestToken, 4, (ushort)deviceTimeItem.BitLength, new BcpTime(DateTime.UtcNow));
        }

        /// <summary>
        /// Writes the requested level to subindex 1, then the password to subindex 2 as UTF-8
        /// within that item's byte length.
        /// </summary>
        private async Task PrepareUserLevelChange(System.Guid multiRequestToken, byte userLevel, string password)
        {
            BcpRecord recordValueDefinitionInstance = GetDeviceManagementRecord();

            BcpRecordValue userLevelItem = recordValueDefinitionInstance[1];
            BcpRecordValue passwordItem = recordValueDefinitionInstance[2];
            await SendDeviceManagementRequest(multiRequestToken, 1, (ushort)userLevelItem.BitLength, (BcpUInteger8)userLevel);
            await SendDeviceManagementRequest(multiRequestToken, 2, (ushort)passwordItem.BitLength, new BcpString(password, (byte)passwordItem.ByteLength, BcpString.BcpStringEncoding.UTF8));
        }

        /// <summary>
        /// Writes subindices 1 to 5 in this order: level, password, second password entry, current
        /// UTC time and application name. Each item is sized from the default record.
        /// </summary>
        private async Task PreparePasswordChange(System.Guid multiRequestToken, byte userLevel, string password, string secondPasswordEntry)
        {
            BcpRecord recordValueDefinitionInstance = GetDeviceManagementRecord();

            BcpRecordValue userLevelItem = recordValueDefinitionInstance[1];
            BcpRecordValue passwordItem = recordValueDefinitionInstance[2];
            BcpRecordValue password2Item = recordValueDefinitionInstance[3];
            BcpRecordValue deviceTimeItem = recordValueDefinitionInstance[4];
            BcpRecordValue applicationNameItem = recordValueDefinitionInstance[5];

            await SendDeviceManagementRequest(multiRequestToken, 1, (ushort) userLevelItem.BitLength, (BcpUInteger8) userLevel);
            await SendDeviceManagementRequest(multiRequestToken, 2, (ushort) passwordItem.BitLength,
                new BcpString(password, (byte) passwordItem.ByteLength, BcpString.BcpStringEncoding.UTF8));
            await SendDeviceManagementRequest(multiRequestToken, 3, (ushort) password2Item.BitLength,
                new BcpString(secondPasswordEntry, (byte) password2Item.ByteLength,
                    BcpString.BcpStringEncoding.UTF8));
            await SendDeviceManagementRequest(multiRequestToken, 4, (ushort) deviceTimeItem.BitLength,
                new BcpTime(DateTime.UtcNow));
            await SendDeviceManagementRequest(multiRequestToken, 5, (ushort) applicationNameItem.BitLength,
                new BcpString(BcpConstants.AppName, (byte) applicationNameItem.ByteLength,
                    BcpString.BcpStringEncoding.UTF8));
        }

        /// <summary>
        /// Only the current UTC time and the application name are written before the
        /// parameter-saving command.
        /// </summary>
        private async Task PrepareParameterSaving(System.Guid multiRequestToken)
        {
            BcpRecord recordValueDefinitionInstance = GetDeviceManagementRecord();

            BcpRecordValue deviceTimeItem = recordValueDefinitionInstance[4];
            BcpRecordValue applicationNameItem = recordValueDefinitionInstance[5];

            await SendDeviceManagementRequest(multiRequestToken, 4, (ushort) deviceTimeItem.BitLength,
                new BcpTime(DateTime.UtcNow));
            await SendDeviceManagementRequest(multiRequestToken, 5, (ushort) applicationNameItem.BitLength,
                new BcpString(BcpConstants.AppName, (byte) applicationNameItem.ByteLength,
                    BcpString.BcpStringEncoding.UTF8));
        }

        /// <summary>
        /// Writes the password, the current UTC time and the application name to subindices 2, 4
        /// and 5.
        /// </summary>
        private async Task PreparePasswordsReset(System.Guid multiRequestToken, string password)
        {
            var recordValueDefinitionInstance = GetDeviceManagementRecord();

            var passwordItem = recordValueDefinitionInstance[2];
            var deviceTimeItem = recordValueDefinitionInstance[4];
            var applicationNameItem = recordValueDefinitionInstance[5];

            await SendDeviceManagementRequest(multiRequestToken, 2, (ushort)passwordItem.BitLength, new BcpString(password, (byte)passwordItem.ByteLength, BcpString.BcpStringEncoding.UTF8));
            await SendDeviceManagementRequest(multiRequestToken, 4, (ushort)deviceTimeItem.BitLength, new BcpTime(DateTime.UtcNow));
            await SendDeviceManagementRequest(multiRequestToken, 5, (ushort)applicationNameItem.BitLength, new BcpString(BcpConstants.AppName, (byte)applicationNameItem.ByteLength, BcpString.BcpStringEncoding.UTF8));
        }

        /// <summary>
        /// Reads the definition of index 64, the index that SendDeviceManagementRequest writes to,
        /// and builds a record of default values from it. The Prepare methods use that record only
        /// for each item's bit length and byte length. Throws InvalidCsddException when the
        /// definition is not a record.
        /// </summary>
        private BcpRecord GetDeviceManagementRecord()
        {
            IValueDefinition deviceManagementDefinition = _variableQueryService.GetValueDefinition(_ctxDevice, 64);
            IRecordValueDefinition recordValueDefinitionInstance = deviceManagementDefinition as IRecordValueDefinition;
            if (recordValueDefinitionInstance != null)
            {
                return _valueMappingService.CreateRecordWithDefaultValue(recordValueDefinitionInstance);
            }
            else
            {
                throw new InvalidCsddException($"DeviceManagement variable {deviceManagementDefinition.ValueReference} is not a record");
            }
        }

        /// <summary>
        /// Writes one item of index 64 as part of the multi-request named by the token. An
        /// unsuccessful response throws, so the later steps of that sequence, including the system
        /// command, are not sent.
        /// </summary>
        private async Task SendDeviceManagementRequest(System.Guid multiRequestToken, byte deviceManagementSubIndex, ushort bitLength, IBcpMessageDataConvertible data)
        {
            BcpSetSubIndexRequest request = BcpSetSubIndexRequest.CreateRequest(
                64,
                deviceManagementSubIndex,
                bitLength,
                data);

            BcpResponse response = await _bcpClient.SendRequest(request, multiRequestToken);
            if (!response.Success)
            {
                throw new BcpCommunicationException(response.Error);
            }
        }

        /// <summary>
        /// Forwards to the token-taking overload with a newly constructed Guid.
        /// </summary>
        private async Task ExecuteSystemCommand(byte systemCommandValue)
        {
            await ExecuteSystemCommand(new System.Guid(), systemCommandValue).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes the command byte to index 2 as an 8-bit SetIndex request and throws when the
        /// response reports failure.
        /// </summary>
        private async Task ExecuteSystemCommand(System.Guid multiRequestToken, byte systemCommandValue)
        {
            BcpSetIndexRequest setIndexRequest = BcpSetIndexRequest.CreateRequest(
              2,
              8,
              (BcpUInteger8)systemCommandValue);

            BcpSetIndexResponse setIndexResponse = await _bcpClient.SendRequest(setIndexRequest, multiRequestToken).ConfigureAwait(false) as BcpSetIndexResponse;
            if (!setIndexResponse.Success)
            {
                throw new BcpCommunicationException(setIndexResponse.Error);
            }
        }

        #endregion
        #region Mvx event handling

        /// <summary>
        /// Each notifier hands the invocation to the main thread dispatcher, so subscribers run on
        /// the main thread rather than on a loop's thread-pool thread. The handler is read when the
        /// queued action runs.
        /// </summary>
        private void OnProcessDataInChanged()
        {
            _mainThreadDispatcher.RequestMainThreadAction(() => ProcessDataInChanged_OnMainThread?.Invoke(this, EventArgs.Empty));
        }

        private void OnProcessDataOutChanged()
        {
            _mainThreadDispatcher.RequestMainThreadAction(() => ProcessDataOutChanged_OnMainThread?.Invoke(this, EventArgs.Empty));
        }

        private void OnDynamicVariablesChanged()
        {
            _mainThreadDispatcher.RequestMainThreadAction(() => DynamicVariablesChanged_OnMainThread?.Invoke(this, EventArgs.Empty));
        }

        private void OnBcpEventReceived(IList<BcpEvent> receivedEvents)
        {
            _mainThreadDispatcher.RequestMainThreadAction(() => BcpEventReceived_OnMainThread?.Invoke(this, new BcpEventReceivedArgs(receivedEvents)));
        }

        private void OnBcpNominalWorkingException(Exception ex)
        {
            _mainThreadDispatcher.RequestMainThreadAction(() => ExceptionOccurredInNominalWorking_OnMainThread?.Invoke(this, new ExceptionEventArgs(ex)));
        }

        private void OnCyclicUploadFromDeviceUpdatedData()
        {
            _mainThreadDispatcher.RequestMainThreadAction(() => CyclicUploadFromDeviceUpdatedData_OnMainThread?.Invoke(this, EventArgs.Empty));
        }

        private void OnExceptionOccurredInCyclicUpload(Exception ex)
        {
            _mainThreadDispatcher.RequestMainThreadAction(() => ExceptionOccurredInCyclicUpload_OnMainThread?.Invoke(this, new ExceptionEventArgs(ex)));
        }

        /// <summary>
        /// Reports a disconnection only while a session exists and no command has announced one.
        /// The flag stays set until teardown, so after such a command any later disconnection in
        /// the same session is not reported either.
        /// </summary>
        private void OnDeviceDisconnected(object sender, EventArgs e)
        {
            if (_bcpClient != null && !_expectDeviceDisconnection)
            {
                _mainThreadDispatcher.RequestMainThreadAction(() => DeviceDisconnectedUnexpectedly_OnMainThread?.Invoke(this, EventArgs.Empty));
            }
        }
        #endregion

        #endregion
    }
}
