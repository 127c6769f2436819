using System;
using System.Collections;
using BrivoNia.Util;

namespace BrivoNia.Data
{
	/// <summary>
	/// The member's saved data: sign-in details, id and friends (keyed by friend id).
	/// The password is kept encrypted.
	/// </summary>
	[Serializable()]
	class MySpaceData
	{
		private static readonly string KEY = Constants.APP_TITLE;

		private string email;
		private string password;
		private bool autoLogon;
		private int id;
		private Hashtable friends = new Hashtable();

		public string Email
		{
			get
			{
				return email;
			}
			set
			{
				email = value;
			}
		}

		public string Password
		{
			get
			{
				return SimpleCrypt.Decrypt(password, KEY);
			}
			set
			{
				password = SimpleCrypt.Encrypt(value, KEY);
			}
		}

		public bool AutoLogon
		{
			get
			{
				return autoLogon;
			}
			set
			{
				autoLogon = value;
			}
		}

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

		public Hashtable Friends
		{
			get
			{
				return friends;
			}
		}
	}
}
