using System;

namespace BrivoNia.Data
{
	/// <summary>
	/// Holds some basic information about a friend on the MySpace site.
	/// </summary>
	[Serializable()]
	class MySpaceFriend
	{
		/// <summary>
		/// Initializes an instance of the <see cref="MySpaceFriend"/> class.
		/// </summary>
		public MySpaceFriend()
		{
			// Sets id 0 and all strings null; 0 is also the id the string constructor gives when
			// parsing fails.
			Initialize(0, null, null, null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MySpaceFriend"/> class.
		/// </summary>
		/// <param name="stringId">id as a string</param>
		/// <param name="displayName">display name</param>
		/// <param name="pictureName">name of picture file</param>
		public MySpaceFriend(string stringId, string displayName, string pictureName)
		{
			int friendId;
			try
			{
				// Parse throws on null, empty, non-numeric or out-of-range text. For example
				// "12345" gives 12345, while "abc" or "99999999999" gives 0.
				friendId = int.Parse(stringId);
			}
			catch(Exception)
			{
				// Every parse failure gives 0, the same id the default constructor sets.
				friendId = 0;
			}
			// This constructor always leaves the user name null.
			Initialize(friendId, null, displayName, pictureName);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MySpaceFriend"/> class.
		/// </summary>
		/// <param name="id">friend's id</param>
		/// <param name="userName">friend's user name</param>
		/// <param name="displayName">the display name</param>
		/// <param name="pictureName">name of picture file</param>
		public MySpaceFriend(int id, string userName, string displayName, string pictureName)
		{
			// Values are stored as given, with no checks.
			Initialize(id, userName, displayName, pictureName);
		}

		/// <summary>
		/// Gets or sets the friend's id.
		/// </summary>
		/// <value>friend's id</value>
		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		/// <summary>
		/// Gets or sets the friend's user name.
		/// </summary>
		/// <value>friend's user name</value>
		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}

		/// <summary>
		/// Gets or sets the display name for this friend.
		/// </summary>
		/// <value>the display name</value>
		public string DisplayName
		{
			get
			{
				return displayName;
			}
			set
			{
				displayName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the picture file for this friend.
		/// </summary>
		/// <value>name of the picture file</value>
		public string PictureName
		{
			get
			{
				return pictureName;
			}
			set
			{
				pictureName = value;
			}
		}

		/// <summary>
		/// Initializes the specified id.
		/// </summary>
		/// <param name="id">id</param>
		/// <param name="userName">user name</param>
		/// <param name="displayName">display name</param>
		/// <param name="pictureName">name of picture file</param>
		private void Initialize(int id, string userName, string displayName, string pictureName)
		{
			this.id = id;
			this.userName = userName;
			this.displayName = displayName;
			this.pictureName = pictureName;
		}

		/// <summary>
		/// This friend's id.
		/// </summary>
		private int id;
		/// <summary>
		/// User name for this friend.
		/// </summary>
		private string userName;
		/// <summary>
		/// Display name for this friend.
		/// </summary>
		private string displayName;
		/// <summary>
		/// Name of the picture for this friend.
		/// </summary>
		private string pictureName;
	}
}
