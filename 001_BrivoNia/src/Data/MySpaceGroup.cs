using System;
using System.Collections;

namespace BrivoNia.Data
{
	/// <summary>
	/// Holds some basic info about a group on the MySpace web site
	/// </summary>
	[Serializable()]
	class MySpaceGroup
	{
		/// <summary>
		/// Initializes an instance of the <see cref="MySpaceGroup"/> class.
		/// </summary>
		public MySpaceGroup()
		{
			// Starts with an empty list so members can be added at once. The name stays null until
			// it is set.
			Initialize(null, new ArrayList());
		}

		/// <summary>
		/// Initializes an instance of the <see cref="MySpaceGroup"/> class.
		/// </summary>
		/// <param name="name">Group name</param>
		public MySpaceGroup(string name)
		{
			Initialize(name, new ArrayList());
		}

		/// <summary>
		/// Initializes an instance of the <see cref="MySpaceGroup"/> class.
		/// </summary>
		/// <param name="name">Group name</param>
		/// <param name="friends">List of friend Ids in the group</param>
		public MySpaceGroup(string name, ArrayList friends)
		{
			// The list is kept by reference, not copied, so later changes by the caller show in
			// the group. It is not checked for duplicates or for non-int entries.
			Initialize(name, friends);
		}

		/// <summary>
		/// Gets or sets the group's name.
		/// </summary>
		/// <value>group name</value>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Gets or sets a list of Friend Ids that are in the group
		/// </summary>
		/// <value>list of Friend Ids</value>
		public ArrayList Friends
		{
			get
			{
				return friends;
			}
			set
			{
				friends = value;
			}
		}

		/// <summary>
		/// Gets a list of Friend objects from the Friend Ids in this group.
		/// </summary>
		/// <returns>list of Friend objects</returns>
		public Hashtable GetFriends()
		{
			// Keyed by friend id, so the order of the member list is not kept.
			Hashtable friendList = new Hashtable();

			for (int n = 0; n < friends.Count; n++)
			{
				// Entries must be boxed ints; any other type throws InvalidCastException here.
				int friendId = (int)friends[n];
				MySpaceFriend friend = (MySpaceFriend)Core.MainApp.Instance.MySpaceData.Friends[friendId];

				// Hashtable.Add throws on a key already present, so the member list must hold each
				// id only once.
				friendList.Add(friend.Id, friend);
			}

			return friendList;
		}

		/// <summary>
		/// Adds a friend to this group.
		/// </summary>
		/// <param name="friend">friend to add</param>
		public void AddFriend(MySpaceFriend friend)
		{
			AddFriend(friend.Id);
		}

		/// <summary>
		/// Adds a friend to this group.
		/// </summary>
		/// <param name="id">id of friend to add</param>
		public void AddFriend(int id)
		{
			// ArrayList.Contains compares boxed ints by value, so each id is stored at most once.
			if (!friends.Contains(id))
			{
				friends.Add(id);
			}
		}

		/// <summary>
		/// Removes a friend from this group.
		/// </summary>
		/// <param name="friend">friend to remove</param>
		public void RemoveFriend(MySpaceFriend friend)
		{
			RemoveFriend(friend.Id);
		}

		/// <summary>
		/// Removes a friend from this group.
		/// </summary>
		/// <param name="id">id of friend to remove</param>
		public void RemoveFriend(int id)
		{
			// Removes the first match only and does nothing if the id is absent.
			friends.Remove(id);
		}

		/// <summary>
		/// Determines whether this group contains the given friend
		/// </summary>
		/// <param name="friend">friend to check for</param>
		/// <returns>true if this group contains the friend, false otherwise</returns>
		public bool Contains(MySpaceFriend friend)
		{
			return Contains(friend.Id);
		}

		/// <summary>
		/// Determines whether this group contains the given friend
		/// </summary>
		/// <param name="id">friend id to check for</param>
		/// <returns>true if this group contains the friend, false otherwise</returns>
		public bool Contains(int id)
		{
			return friends.Contains(id);
		}


		/// <summary>
		/// Initializes the specified name.
		/// </summary>
		/// <param name="name">Group name</param>
		/// <param name="friends">List of friend id's in the group</param>
		private void Initialize(string name, ArrayList friends)
		{
			this.name = name;
			this.friends = friends;
		}

		/// <summary>
		/// group name
		/// </summary>
		private string name;
		/// <summary>
		/// list of id's of all the friends in this group
		/// </summary>
		private ArrayList friends;
	}
}
