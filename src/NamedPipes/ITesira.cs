using System;
using System.Linq;
using System.ServiceModel;
using System.Security.Principal;

namespace Welvitec.Extensions.NamedPipes
{
	/// <summary>
	/// The service sends events back through the callback contract, which requires a
	/// session-capable binding.
	/// </summary>
	[ServiceContract( SessionMode = SessionMode.Required /* TesiraManager *must* have a session in order to operate properly */, CallbackContract = typeof( ITesiraCallbackContract ) )]
	public interface ITesiraLocalhostContract
	{
		/// <summary>
		/// Tells the Tesira Manager that the ControlSurface has shown a preset webpage to the DaVinci user, who recalled a preset
		/// </summary>
		/// <param name="presetID">The ID of the recalled preset</param>
		/// <param name="presetName">The name of the recalled preset</param>
		[OperationContract( IsOneWay = true, IsInitiating = false )]
		void UpdatePreset( uint presetID, string presetName );

		/// <summary>
		/// Toggle audio on and off
		/// </summary>
		/// <param name="on">True will turn audio on</param>
		[OperationContract( IsOneWay = true, IsInitiating = false )]
		void SystemAudioOn( bool on );

		/// <summary>
		/// Toggle the audio of a partition on and off
		/// </summary>
		/// <param name="partitionID">The ID of the partition to turn off or on</param>
		/// <param name="isAudioOn">True will turn audio on</param>
		[OperationContract( IsOneWay = true, IsInitiating = false )]
		void PartitionAudioOn( uint partitionID, bool isAudioOn );

		/// <summary>
		/// Called from the JAVASCRIPT:
		/// Returns a JSON formatted string of the status device:
		///     {"DisplayName":[VoIP Dialer Display Name], "M_Status":[Call Status]}
		///         [VoIP Dialer DisplayName]: is defined in the design tool
		///         [Call Status]: Idle, Hanging Up, Dialing, Ringing, Busy, Active,
		///         On Hold, Mixing, Failed
		/// </summary>
		/// <param name="voIPDialerInstanceTag">The instance tag for the selected Tesira device</param>
		/// <returns>Call status and dialer name in a JSON formatted string</returns>
		[OperationContract( IsOneWay = false, IsInitiating = false )]
		string LinkContolStatusToVoIPDialer( string voIPDialerInstanceTag );

		/// <summary>
		/// Returns the name of the preset that has a provided ID, or NULL if that preset is not yet saved.
		/// </summary>
		/// <param name="id">The ID of the preset in question</param>
		/// <returns>The name of the preset</returns>
		[OperationContract( IsOneWay = false, IsInitiating = false )]
		string GetPresetNameFromID( uint id );

		/// <summary>
		/// Start or stop device events for an instance tag
		/// </summary>
		/// <param name="instanceIDTag">The instance tag for which to receive events</param>
		/// <param name="start">Whether to subscribe to or unsubscribe from the instance tag</param>
		[OperationContract( IsOneWay = true, IsInitiating = true )]
		void InitSubscription( string instanceIDTag, bool start );

		/// <summary>
		/// One-way and non-initiating, so it needs an open session and gives the caller no result
		/// or fault.
		/// </summary>
		[OperationContract( IsOneWay = true, IsInitiating = false )]
		void RecallPreset( string presetName );

		/// <summary>
		/// The default OperationContract is request-reply and initiating.
		/// </summary>
		[OperationContract( )]
		uint GetPresetID( string presetName );

		/// <summary>
		/// Request-reply and initiating, so it may be the first call on a session.
		/// </summary>
		[OperationContract( )]
    uint GetLastRecalledPresetID();

		/// <summary>
		/// Get the instance id of a Tesira device.
		/// </summary>
		/// <param name="instanceTag">The instance tag to which the instance id belongs</param>
		/// <returns>The instance id of the device, or 0 if it doesn't exist.</returns>
		[OperationContract( )]
		uint GetInstanceID( string instanceTag );

		/// <summary>
		/// Sets up a callback from Tesira manager to Zenderix app with which Tesira manger can communicate events such as a device state change.
		/// </summary>
		[OperationContract( IsOneWay = true, IsInitiating = true)]
		void AssignServerSideCallback();

    /// <summary>
    /// Initializes a web proxy with which calls such as GetNetworkInterfaces can be called before the DsnServer
    /// has finished loading.
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void InitializeProxy();

    /// <summary>
    /// Process one Q-SYS Remote Procedure Call
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    byte[] ProcessBOAMessage( byte[] value, string instanceIDTag, uint optIndex );

    /// <summary>
    /// With request-reply, the out parameters come back in the reply message, which can be as large
    /// as the binding's receive limit.
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true )]
    void RequestStateData( string instanceIDTag, out byte[] value, out int bufferSize, int blockType, uint optionalIndex );

    /// <summary>
    /// One-way, so any resulting state comes back only through the callback contract.
    /// </summary>
    [OperationContract(IsOneWay = true, IsInitiating = true)]
    void SynchronizeStateData( string instanceIDTag, int blockType, uint optionalIndex );

    [OperationContract(IsOneWay = false, IsInitiating = true)]
    int CaptureClipboard( out bool containsNonPastableObjects, out int schemaVersionNumber );

    /// <summary>
    /// Request-reply, so the caller waits for both out values before continuing.
    /// </summary>
    [OperationContract( IsOneWay = false, IsInitiating = true )] // Marshal bool as "unmanaged" byte type
    int CaptureDragDrop( byte[] value, out bool containsNonPastableObjects, out int schemaVersionNumber );

    // Marshal bool as "unmanaged" byte type = managed is NotSupported
    [OperationContract( IsOneWay = false, IsInitiating = true )]
    bool GetClipboardItem( int index, out int davinciID, out string label, out string InstanceTag, out byte[] stateData );

    /// <summary>
    /// Four options are read together in one request-reply call.
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    void LoadNetworkOptions( out int defaultNetworkTimeout, out bool automaticLocalDiscovery, out bool disableDeviceDiscovery, out bool permitMdnsForUnqualifiedNames );
    
    /// <summary>
    /// Same four options, in the same order, as LoadNetworkOptions.
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    void SaveNetworkOptions( int defaultNetworkTimeout, bool automaticLocalDiscovery, bool disableDeviceDiscovery, bool permitMdnsForUnqualifiedNames );

    /// <summary>
    /// Begins displaying the advanced auto discovery network interface dialog.
    /// </summary>
    /// <param name="hWnd">The window handle of the window to become the parent for advanced auto discovery network interface dialog.</param>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void BeginDisplayAutoDiscoveryNetworkInterfaceForm( long hWnd );

    /// <summary>
    /// Begins displaying the discovery device list form.
    /// </summary>
    /// <param name="hWnd">The window handle of the window to become the parent for the discovery device list form.</param>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void BeginDisplayDiscoveryDeviceListForm( long hWnd );

    /// <summary>
    /// Checks whether a Connection is to a system has already been made.
    /// </summary>
    [OperationContract( IsOneWay = false, IsInitiating = true )]
    bool CheckTesiraSystemConnection();

    /// <summary>
    /// One-way, so a connection failure cannot surface here as a return value or fault.
    /// </summary>
    [OperationContract(IsOneWay = true, IsInitiating = true)]
    void ConnectToSystem();

    /// <summary>
    /// Request-reply, so the caller gets the boolean result before continuing.
    /// </summary>
    [OperationContract( IsOneWay = false, IsInitiating = true)]
    bool SetSystemID(string secondarySystemID);

    /// <summary>
    /// One-way, so the call returns without waiting for the disconnect to finish.
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void DisconnectFromSystem();

    /// <summary>
    /// One-way, so the call returns without waiting for a login outcome.
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void Login();

    /// <summary>
    /// One-way, so the call returns without waiting for discovery to finish.
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void DiscoverDevices();

    /// <summary>
    /// One-way, so the call returns without waiting for the state change.
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void SetConnectionStateToDisconnected();

    /// <summary>
    /// Gets the cached lists of systems and devices from the DSN server.
    /// </summary>
    /// <param name="sysList">Returns the secondary system id information for all currently discovered systems.</param>
    /// <param name="deviceList">Returns the device information for all devices on all currently discovered systems.</param>
    [OperationContract( IsOneWay = false, IsInitiating = true )] // Cannot marshal arrays of objects where the element is not blittable (uint)
    void GetCachedDeviceInfo(out SharedSystemInfo[] sysList, out SharedDeviceInfo[] deviceList);

    /// <summary>
    /// Sends the users account information to the server
    /// </summary>
    /// <param name="controlSurface"> The control surface content (HTML), marked with a tag, which is composed of the
    ///                               name of the object that holds the filedata and its length in bytes (FILE[[LENGTH=size]]). </param>
    /// <param name="images"> Archived images relevant to the control surface, defined by each image's absolute file path,
    ///                       represented by the key, and the bytecode relevant to the image as its corresponding value.
    ///                       The entire structure is marked with the name of the object that holds the files and the required buffer size (IMAGES[LENGTH=size]) </param>
    /// <param name="userAccounts">The nested xml structure of the users accounts. marked with the name of the object that holds the filedata and its length in bytes (USERCONFIG[[LENGTH=size]])</param>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void SendFiles( byte[] controlSurface, byte[] images, byte[] userAccounts );

    /// <summary>
    /// Gets the cached files of the control surface, images and user Accounts. 
    /// </summary>
    /// <param name="controlSurface">The control surface content (HTML), marked with a tag, which is composed of the
    ///                               name of the object that holds the filedata and its length in bytes (FILE[[LENGTH=size]]).</param>
    /// <param name="images">Archived images relevant to the control surface, defined by each image's absolute file path,
    ///                       represented by the key, and the bytecode relevant to the image as its corresponding value.
    ///                       The entire structure is marked with the name of the object that holds the files and the required buffer size (IMAGES[LENGTH=size]).</param>
    /// <param name="userAccounts">The nested xml structure of the users accounts. marked with the name of the object that holds the filedata and its length in bytes (USERCONFIG[[LENGTH=size]])</param>
    [OperationContract( IsOneWay = false, IsInitiating = true )]
    bool GetCachedFiles( out byte[] controlSurface, out byte[] images, out byte[] userAccounts );

    /// <summary>
    /// This will be called when an individual file, and not all the files, needs to be sent to the server
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]//Controlsurface, images, user accounts
    void SendFile( byte[] controlSurface, uint transferID );

    /// <summary>
    /// This is the only public way that the controlsurface and imagefiles should be retrieved 
    /// directly from the server to the zenderix
    /// </summary>
    [OperationContract( IsOneWay = false, IsInitiating = true )]
    bool GetCachedFile( out byte[] file, uint transferID );


    /// <summary>
    /// This function checks the firmware blocks of a Tesira Device to verify that the device can support a
    /// DaVinci control surface file. 
    /// </summary>
    /// <returns>This function returns a FirmwareCheckValues that will be either Valid, If the device has the block associated with the index,
    /// Invalid, if the device does not have the block associated with the index, and Error if the function fails</returns>
    [OperationContract( IsOneWay = false, IsInitiating = true )]
    FirmwareCheckValues CheckFirmwareCompatibility();

    /// <summary>
    /// Called when DaVinci's response is known
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void TesiraMessageResponse( int response );

    /// <summary>
    /// One-way, so any failure while caching is not reported back to the caller.
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void CacheCurrentUserPrincipalToken();

    /// <summary>
    /// Will be called when the account file is loaded
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void OnlineSendUserAccounts();

    /// <summary>
    /// Reconnects to a system that the user has previously authenticated with.
    /// </summary>
    [OperationContract(IsOneWay = true, IsInitiating = true)]
    void ReconnectWithCachedCredentials();

    /// <summary>
    /// Request-reply boolean answer from the service.
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true )]
    bool UserCanEditUserAccounts();

    /// <summary>
    /// Gets the current user accounts.
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    bool GetCachedUserAccounts( out byte[] userAccounts );

    /// <summary>
    /// Request-reply boolean answer from the service.
    /// </summary>
    [OperationContract( IsOneWay = false, IsInitiating = true )]
    bool IsSystemProtected();

    /// <summary>
    /// Default request-reply and initiating.
    /// </summary>
    [OperationContract( )]
    bool AccountHasWritePermissions();

    /// <summary>
    /// Creates a new auth blob for a DaVinci app (non-TDEP FE) terminal.
    /// </summary>
    /// <param name="userName">The username to authenticate with.</param>
    /// <param name="password">The password to authenticate with.</param>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    byte[] CreateDaVinciAuthBlob(string userName, string password);

    /// <summary>
    /// Returned as object, so the serializer must know the concrete type of whatever value is sent
    /// back.
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    object CreateToken(string userName, string password);

    /// <summary>
    /// Changes the password of an TDEP or DaVinci account.
    /// </summary>
    /// <param name="authBlob">Authentication blob of the account whose password to change.</param>
    /// <param name="userName">Username of the account whose password to change.</param>
    /// <param name="oldPassword">Old password of the account whose password to change.</param>
    /// <param name="newPassword">New password of the account whose password to change.</param>
    /// <returns>Whether or not the password was successfully changed.</returns>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    bool ChangeDaVinciAuthBlobPassword(byte[] authBlob, string userName, string oldPassword, string newPassword);

    /// <summary>
    /// Authenticates a non-TDEP Front End (DaVinci) terminal using a Userblob and password.
    /// </summary>
    /// <param name="userName">The username to authenticateCachedUserIdentity with.</param>
    /// <param name="password">The password to authenticateCachedUserIdentity with.</param>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    bool AuthenticateDaVinciUser(string userName, string password, byte[] authBlob);

    /// <summary>
    /// Stores a username and token in the Tesira server in case someone hasn't gone through
    /// the correct death spiral of code and constant differrent datatypes. Thanks.
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    bool StoreEmbeddedDaVinciUserToken(string user, string pword, byte[] authBlob);

    /// <summary>
    /// Authenticates a TDEP-based Front End (Tesira Admin Console) terminal using a username and password.
    /// </summary>
    /// <param name="userName">The username to authenticateCachedUserIdentity with.</param>
    /// <param name="password">The password to authenticateCachedUserIdentity with.</param>
    [OperationContract( IsOneWay = false, IsInitiating = true )]
    bool SendCredentials( string userName, string password );

    /// <summary>
    /// One-way, so the caller gets no result and no fault back.
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void StoreToken( string userName, string password );

    /// <summary>
    /// One-way, so the caller gets no result and no fault back.
    /// </summary>
    [OperationContract( IsOneWay = true, IsInitiating = true )]
    void DeleteTemporaryToken();

    /// <summary>
    /// Sets the default credentials to be the currently cached credentials.
    /// </summary>
    [OperationContract(IsOneWay = false, IsInitiating = true)]
    bool SetDefaultCredentials( );
	}

	/// <summary>
	/// Every callback is one-way, so the service never blocks on the front end while pushing
	/// updates.
	/// </summary>
	public interface ITesiraCallbackContract
	{
		[OperationContract( IsOneWay = true )]
		void UpdatePresetName( uint presetID, string newPresetName );

		[OperationContract( IsOneWay = true )]
		void UpdateLastRecalledPreset( uint presetID, string newPresetName );

        /// <summary>
        /// A single callback carries the state buffer together with its tag, buffer size, pending
        /// state and optional index.
        /// </summary>
        [OperationContract( IsOneWay = true )]
        void UpdateDaVinciStateData( byte[] value, string instanceIDTag, int bufferSize, int updatePendingState, uint optionalIndex );

        /// <summary>
        /// Each subscription callback differs only in element type; choose the one matching the
        /// data.
        /// </summary>
        [OperationContract( IsOneWay = true )]
        void UpdateDaVinciSubscription_byte( byte[] value, string instanceIDTag, int subscriptionHint, int channelCount );

        /// <summary>
        /// Same shape as the byte variant, with the values sent as bool.
        /// </summary>
        [OperationContract( IsOneWay = true )]
        void UpdateDaVinciSubscription_bool( bool[] value, string instanceIDTag, int subscriptionHint, int channelCount );

        /// <summary>
        /// Same shape as the byte variant, with the values sent as float.
        /// </summary>
        [OperationContract( IsOneWay = true )]
        void UpdateDaVinciSubscription_float( float[] value, string instanceIDTag, int subscriptionHint, int channelCount );

        /// <summary>
        /// Same shape as the byte variant, with the values sent as 16-bit signed integers.
        /// </summary>
        [OperationContract( IsOneWay = true )]
        void UpdateDaVinciSubscription_int16( short[] value, string instanceIDTag, int subscriptionHint, int channelCount );

        /// <summary>
        /// Same shape as the byte variant, with the values sent as 32-bit signed integers.
        /// </summary>
        [OperationContract( IsOneWay = true )]
        void UpdateDaVinciSubscription_int32( int[] value, string instanceIDTag, int subscriptionHint, int channelCount );

        /// <summary>
        /// Same shape as the byte variant, with the values sent as 16-bit unsigned integers.
        /// </summary>
        [OperationContract( IsOneWay = true )]
        void UpdateDaVinciSubscription_uint16( ushort[] value, string instanceIDTag, int subscriptionHint, int channelCount );

        /// <summary>
        /// Same shape as the byte variant, with the values sent as 32-bit unsigned integers.
        /// </summary>
        [OperationContract( IsOneWay = true )]
        void UpdateDaVinciSubscription_uint32( uint[] value, string instanceIDTag, int subscriptionHint, int channelCount );
	}
}
