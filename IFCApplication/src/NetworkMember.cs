/*
 * Data holders for the devices in a group. A shared base holds IP address, name and serial number.
 * The slave record holds the state a device reports and when it was last heard from, and the
 * master owns a list of slaves. Presence is derived from the last-seen time rather than stored.
 */
using System;
using System.Collections.Generic;

namespace IFCApplication
{
	public class GroupMember
	{
		string ipAddress;
		protected string name;
		string serialNumber;

		public string IPAddress
		{
			get { return ipAddress; }
			set { ipAddress = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string SerialNumber
		{
			get { return serialNumber; }
			set { serialNumber = value; }
		}	
	}

	public class SlaveIFC : GroupMember
	{
		/// <summary>
		/// Starts far in the past, so IsPresent stays false until LastSeenAt is first updated.
		/// </summary>
		DateTime lastSeenAt = new DateTime(1910,1,1);
		bool lastIsPresent;
		bool isLocked;
		DateTime lastLockedAt;
		bool requestLock;
		bool isChipPresent;
		string chipBarcode;
		bool isInterfacePlatePresent;
		SlaveStatus status;
		string lastError;
		DateTime scriptStartTime;
		DateTime scriptEndTime;
		/// <summary>
		/// Defaults to an empty master rather than null, so Master can be read before it is
		/// assigned.
		/// </summary>
		GroupMaster master = new GroupMaster();
		int scriptIndex;

		public DateTime LastSeenAt
		{
			get { return lastSeenAt; }
			set { lastSeenAt = value; }
		}

		public bool IsPresent
		{
			// True only within 10 seconds of the last sighting: seen 4 s ago gives true, 12 s ago
			// gives false. The comparison uses local time, so LastSeenAt has to be set from
			// DateTime.Now as well.
			get { return ((DateTime.Now - lastSeenAt).TotalSeconds < 10); }
		}

		public bool LastIsPresent
		{
			get { return lastIsPresent; }
			set { lastIsPresent = value; }
		}

		public bool IsLocked
		{
			get { return isLocked; }
			set { isLocked = value; }
		}

		public DateTime LastLockedAt
		{
			get { return lastLockedAt; }
			set { lastLockedAt = value; }
		}

		public bool RequestLock
		{
			get { return requestLock; }
			set { requestLock = value; }
		}

		public bool IsChipPresent
		{
			get { return isChipPresent; }
			set { isChipPresent = value; }
		}

		public string ChipBarcode
		{
			get { return chipBarcode; }
			set { chipBarcode = value; }
		}

		public bool IsInterfacePlatePresent
		{
			get { return isInterfacePlatePresent; }
			set { isInterfacePlatePresent = value; }
		}

		public SlaveStatus Status
		{
			get { return status; }
			set { status = value; }
		}

		public string LastError
		{
			get { return lastError; }
			set { lastError = value; }
		}

		public DateTime ScriptStartTime
		{
			get { return scriptStartTime; }
			set { scriptStartTime = value; }
		}

		public DateTime ScriptEndTime
		{
			get { return scriptEndTime; }
			set { scriptEndTime = value; }
		}

		public GroupMaster Master
		{
			get { return master; }
			set { master = value; }
		}

		public int ScriptIndex
		{
			get { return scriptIndex; }
			set { scriptIndex = value; }
		}
	}

	public class GroupMaster : GroupMember
	{
		protected List<SlaveIFC> slaves = new List<SlaveIFC>();

		/// <summary>
		/// Returns the live list, not a copy, so callers add and remove slaves through it.
		/// </summary>
		public List<SlaveIFC> Slaves
		{
			get { return slaves; }			
		}
	}

	public class MasterIFC : GroupMaster
	{
	}
}
