/*
 * Maps two SQL Server tables, dbo.ProjectBase and dbo.JobBase, to LINQ to SQL entities and exposes
 * them through a DataContext. Each project owns a set of jobs joined by JobBase.ProjectId. The two
 * sides of that link are kept consistent by the job's ProjectBase setter and the project's
 * EntitySet attach and detach callbacks, which call into each other. Every mapped setter raises
 * PropertyChanging before it writes and PropertyChanged after, and the context's change tracker
 * uses these to decide what SubmitChanges sends. Both tables carry a database-generated version
 * column for optimistic concurrency in place of per-column checks.
 */
using System;
using System.Data.Linq;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Dravidor.Cooperative.DalLinq
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="CadTracker")]
	public class DataBaseDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Shared by every context instance, so each one reads its table and column layout from the
		/// attributes on the entity classes below.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// Takes the CadTrackerConnectionString1 application setting; the other constructors let
		/// callers pass a connection string, a connection object or their own mapping.
		/// </summary>
		public DataBaseDataContext() : 
				base(global::Dravidor.Cooperative.DalLinq.Properties.Settings.Default.CadTrackerConnectionString1, mappingSource)
		{
		}

		public DataBaseDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}

		public DataBaseDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}

		public DataBaseDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public DataBaseDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

        /// <summary>
        /// Query root for dbo.ProjectBase; inserts and deletes queued on this table are written by
        /// SubmitChanges.
        /// </summary>
        public System.Data.Linq.Table<ProjectBase> ProjectBases
        {
            get
            {
                return this.GetTable<ProjectBase>();
            }
        }
        
        public System.Data.Linq.Table<JobBase> JobBases
        {
            get
            {
                return this.GetTable<JobBase>();
            }
        }
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProjectBase")]
    public class ProjectBase : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument with an empty property name: changing notifications never say which
		/// property is about to change, and no object is allocated per call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _Id;
		
		private string _Number;
		
		private string _Name;
		
		private string _InternalName;
		
		private byte _FolderType;
		
		private string _Folder;
		
		private bool _IsArchived;
		
		private System.DateTime _LastChanged;
		
		private EntitySet<JobBase> _JobBases;

		/// <summary>
		/// The EntitySet calls attach_JobBases when a job is added and detach_JobBases when one is
		/// removed, so editing the collection also rewires the job's own reference.
		/// </summary>
		public ProjectBase()
		{
			this._JobBases = new EntitySet<JobBase>(new Action<JobBase>(this.attach_JobBases), new Action<JobBase>(this.detach_JobBases));
		}

		/// <summary>
		/// IsDbGenerated is false, so the caller must assign a Guid before insert; an unset Id
		/// stays Guid.Empty.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, IsDbGenerated=false, UpdateCheck=UpdateCheck.Never)]
		public System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				// An equal value returns without any notification, so reassigning the same value
				// does not mark the entity as changed.
				if ((this._Id != value))
				{
					// Must come before the write, because the change tracker keeps the original
					// values it later compares against when it receives this notification.
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Number", DbType="VarChar(20) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string Number
		{
			get
			{
				return this._Number;
			}
			set
			{
				if ((this._Number != value))
				{
					this.SendPropertyChanging();
					this._Number = value;
					this.SendPropertyChanged("Number");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(255) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InternalName", DbType="VarChar(255) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string InternalName
		{
			get
			{
				return this._InternalName;
			}
			set
			{
				if ((this._InternalName != value))
				{
					this.SendPropertyChanging();
					this._InternalName = value;
					this.SendPropertyChanged("InternalName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FolderType", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public byte FolderType
		{
			get
			{
				return this._FolderType;
			}
			set
			{
				if ((this._FolderType != value))
				{
					this.SendPropertyChanging();
					this._FolderType = value;
					this.SendPropertyChanged("FolderType");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Folder", DbType="VarChar(255) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
        public string Folder
        {
            get
            {
                return this._Folder;
            }
            set
            {
                if ((this._Folder != value))
                {
                    this.SendPropertyChanging();
                    this._Folder = value;
                    this.SendPropertyChanged("Folder");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsArchived", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public bool IsArchived
		{
			get
			{
				return this._IsArchived;
			}
			set
			{
				if ((this._IsArchived != value))
				{
					this.SendPropertyChanging();
					this._IsArchived = value;
					this.SendPropertyChanged("IsArchived");
				}
			}
		}
		
		/// <summary>
		/// IsVersion makes updates and deletes match on this value instead of on each column, since
		/// all other columns use UpdateCheck.Never. AutoSync.Always reads the new value back after
		/// every insert and update. If another writer has changed the row since it was read,
		/// SubmitChanges reports a change conflict.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastChanged", AutoSync=AutoSync.Always, DbType="DateTime2 NOT NULL", IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		public System.DateTime LastChanged
		{
			get
			{
				return this._LastChanged;
			}
			set
			{
				if ((this._LastChanged != value))
				{
					this.SendPropertyChanging();
					this._LastChanged = value;
					this.SendPropertyChanged("LastChanged");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link from this Id to JobBase.ProjectId.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProjectBase_JobBase", Storage="_JobBases", ThisKey="Id", OtherKey="ProjectId")]
		public EntitySet<JobBase> JobBases
		{
			get
			{
				return this._JobBases;
			}
			set
			{
				// Assign keeps this EntitySet instance, and with it the attach and detach
				// callbacks; only its contents change.
				this._JobBases.Assign(value);
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so derived classes can hook notifications; sends the shared empty-name argument.
        /// </summary>
        protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a job enters this set. Setting the job's reference also copies this Id into
		/// its ProjectId.
		/// </summary>
		private void attach_JobBases(JobBase entity)
		{
			this.SendPropertyChanging();
			entity.ProjectBase = this;
		}
		
		/// <summary>
		/// Clears the job's reference, which sets its ProjectId to Guid.Empty. With DeleteOnNull on
		/// the association, SubmitChanges then deletes that job.
		/// </summary>
		private void detach_JobBases(JobBase entity)
		{
			this.SendPropertyChanging();
			entity.ProjectBase = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobBase")]
    public class JobBase : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _Id;
		
		private System.Guid _ProjectId;
		
		private string _Number;
		
		private string _Name;
		
		private string _InternalName;
		
		private byte _FolderType;
		
		private string _Folder;
		
		private System.DateTime _LastChanged;
		
		private EntityRef<ProjectBase> _ProjectBase;
		
		/// <summary>
		/// Starts unloaded and unassigned, so ProjectId can be set directly until the reference is
		/// loaded or assigned.
		/// </summary>
		public JobBase()
		{
			this._ProjectBase = default(EntityRef<ProjectBase>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, IsDbGenerated=false, UpdateCheck=UpdateCheck.Never)]
		public System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectId", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.Guid ProjectId
		{
			get
			{
				return this._ProjectId;
			}
			set
			{
				if ((this._ProjectId != value))
				{
					// Once the reference holds a value, the key may change only through the
					// ProjectBase property, so that key and reference cannot disagree.
					if (this._ProjectBase.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProjectId = value;
					this.SendPropertyChanged("ProjectId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Number", DbType="VarChar(20) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string Number
		{
			get
			{
				return this._Number;
			}
			set
			{
				if ((this._Number != value))
				{
					this.SendPropertyChanging();
					this._Number = value;
					this.SendPropertyChanged("Number");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(255) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InternalName", DbType="VarChar(255) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string InternalName
		{
			get
			{
				return this._InternalName;
			}
			set
			{
				if ((this._InternalName != value))
				{
					this.SendPropertyChanging();
					this._InternalName = value;
					this.SendPropertyChanged("InternalName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FolderType", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public byte FolderType
		{
			get
			{
				return this._FolderType;
			}
			set
			{
				if ((this._FolderType != value))
				{
					this.SendPropertyChanging();
					this._FolderType = value;
					this.SendPropertyChanged("FolderType");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Folder", DbType="VarChar(255) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
        public string Folder
        {
            get
            {
                return this._Folder;
            }
            set
            {
                if ((this._Folder != value))
                {
                    this.SendPropertyChanging();
                    this._Folder = value;
                    this.SendPropertyChanged("Folder");
                }
            }
        }
		
		/// <summary>
		/// Same version column as in ProjectBase: matched on update and delete, and refreshed after
		/// each insert and update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastChanged", AutoSync=AutoSync.Always, DbType="DateTime2 NOT NULL", IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		public System.DateTime LastChanged
		{
			get
			{
				return this._LastChanged;
			}
			set
			{
				if ((this._LastChanged != value))
				{
					this.SendPropertyChanging();
					this._LastChanged = value;
					this.SendPropertyChanged("LastChanged");
				}
			}
		}
		
		/// <summary>
		/// This is the key-holding side of the link. DeleteOnNull means a tracked job whose project
		/// is set to null is deleted on SubmitChanges. DeleteRule is the cascade emitted when the
		/// context creates the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProjectBase_JobBase", Storage="_ProjectBase", ThisKey="ProjectId", OtherKey="Id", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public ProjectBase ProjectBase
		{
			get
			{
				return this._ProjectBase.Entity;
			}
			set
			{
				ProjectBase previousValue = this._ProjectBase.Entity;
				// Also runs when nothing has been loaded or assigned yet, so a first assignment,
				// even of null, is recorded and marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._ProjectBase.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove because Remove calls the old project's
						// detach_JobBases, which sets this property to null again. That nested
						// call sees previousValue null and the reference assigned, so it returns
						// instead of recursing.
						this._ProjectBase.Entity = null;
						previousValue.JobBases.Remove(this);
					}
					// Stored before Add for the same reason. Add calls attach_JobBases, which
					// assigns this project back, and the nested call sees an equal value and
					// returns. Example: moving a job from A to B removes it from A.JobBases, adds
					// it to B.JobBases and copies B.Id into ProjectId.
					this._ProjectBase.Entity = value;
					if ((value != null))
					{
						value.JobBases.Add(this);
						// Writes the field directly, because the ProjectId setter would throw now
						// that the reference is assigned.
						this._ProjectId = value.Id;
					}
					else
					{
						// A job with no project keeps Guid.Empty as its key.
						this._ProjectId = default(System.Guid);
					}
					this.SendPropertyChanged("ProjectBase");
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Changing notifications carry the shared empty-name argument, while changed notifications
        /// name the property.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
