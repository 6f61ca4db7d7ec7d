namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    #region UnitType

    /// <summary>
    /// This enumeration type specifies the unit type.
    /// </summary>
    public enum UnitType
    {
        /// <summary>
        /// Intellex unit type.
        /// </summary>
        Intellex = 0,

        /// <summary>
        /// VideoEdge NVR unit type.
        /// </summary>
        VideoEdgeNvr = 1
    }

    #endregion

    #region UnitInfo

    /// <summary>
    /// Instances of this class are data carriers of where to connect to
    /// a VideoEdge 4 unit.
    /// </summary>
    public class UnitInfo
    {
        #region private banner

        private UnitType _type;

        private string _networkName;

        private string _address;

        private string _username;

        private string _password;

        private int _adminPort;

        private int _mediaPort;

        private int _eventPort;

        #endregion

        #region public banner
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>
        /// Media port defaults to 5001, and set up to communicate 
        /// with an Intellex unit.
        /// </remarks>
        public UnitInfo()
        {
            _type = UnitType.Intellex;
            _address = "";
            _username = "";
            _password = "";
            _networkName = "";

            _adminPort = 5000;
            _mediaPort = 5001;
            _eventPort = 5003;
        }

        /// <summary>
        /// Constructs an instance for the given unit type.
        /// </summary>
        /// <param name="newType">unit type.</param>
        /// <param name="newAddress">unit address.</param>
        public UnitInfo(UnitType newType, string newAddress)
        {
            _type = newType;
            _address = newAddress;
            _username = "";
            _password = "";
            _networkName = "";

            if (_type == UnitType.Intellex)
            {
                _adminPort = 5000;
                _mediaPort = 5001;
                _eventPort = 5003;
            }
            // type is VideoEdgeNvr
            else
            {
                _adminPort = 80;
                _mediaPort = 554;
                _eventPort = 80;
            }
        }

        /// <summary>
        /// Constructs an instance for the given unit type.
        /// </summary>
        /// <param name="newType">unit type.</param>
        /// <param name="newAddress">unit address.</param>
        /// <param name="user">user name.</param>
        /// <param name="password">user password.</param>
        public UnitInfo(UnitType newType, string newAddress, string user,
            string password)
        {
            _type = newType;
            _address = newAddress;
            _username = user;
            _password = password;
            _networkName = "";

            if (_type == UnitType.Intellex)
            {
                _adminPort = 5000;
                _mediaPort = 5001;
                _eventPort = 5003;
            }
            // type is VideoEdgeNvr
            else
            {
                _adminPort = 80;
                _mediaPort = 554;
                _eventPort = 80;
            }
        }

        /// <summary>
        /// Gets and sets the unit's model type.
        /// </summary>
        public UnitType Model
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Gets and sets the unit's ip address or a URL.
        /// </summary>
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        /// <summary>
        /// Gets and sets the unit logon user name.
        /// </summary>
        public string UserName
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        /// <summary>
        /// Gets and sets the unit logon password.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }

        }

        /// <summary>
        /// Gets and sets the server DNS name.
        /// </summary>
        public string NetworkName
        {
            get
            {
                return _networkName;
            }
            set
            {
                _networkName = value;
            }
        }

        /// <summary>
        /// Gets and sets the media Port.
        /// </summary>
        public int MediaPort
        {
            get
            {
                return _mediaPort;
            }
            set
            {
                _mediaPort = value;
            }
        }
        /// <summary>
        /// Gets and sets the admin Port.
        /// </summary>
        public int AdminPort
        {
            get
            {
                return _adminPort;
            }
            set
            {
                _adminPort = value;
            }
        }
        /// <summary>
        /// Gets and sets the event Port.
        /// </summary>
        public int EventPort
        {
            get
            {
                return _eventPort;
            }
            set
            {
                _eventPort = value;
            }
        }
        #endregion
    }
    #endregion
}
