/*
 * Reads a schema-validated XML file into the permission table by feeding its categories and role
 * rules through a PermissionBuilder. It also records the file's last write time so that HasChanged
 * can report edits. PermissionFilename and PermissionSchema must be set before LoadPermissions or
 * HasChanged is called. Each LoadPermissions call parses the file again and returns a new table,
 * and only the timestamp is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.authorization.permission.builder;
using com.mivenia.framework.authorization.permission.evaluation;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.provider
{
	/// <summary>
	///		This implementation of an <see cref="IPermissionProvider" />
	///		loads the permissiondefinitions from an XML-file.
	///		
	///		The Xml-File must be valid according to the permission schema.
	/// </summary>
	public class XmlPermissionProvider : IPermissionProvider {
		// some const strings defining xml element and attribute names and values
		private const string CATEGORY = "category";
		private const string ROLE = "role";
		private const string GRANTED = "granted";
		private const string DENIED = "denied";
		private const string PERMISSION = "permission";
		private const string NAME = "name";
		private const string VALID_ACCESS = "validAccess";
		private const string ROLE_NAME = "name";
		private const string RESOURCE = "resource";
		private const string ACCESS = "access";
		private const string CATEGORY_ATTRIBUTE = "category";
		/// <summary>
		/// Splits access lists in attributes, so access="Fast.*,Slow" becomes {"Fast.*", "Slow"}.
		/// The pieces are not trimmed, so a space after a comma stays part of the next mode.
		/// </summary>
		private const char ACCESS_DELIMITER = ',';
		private const char RESOURCE_DELIMITER = '.'; 

		private static readonly ILog _Log = LogManager.GetLogger();

		/// <summary>
		/// The file's write time as of the last successful load, left as it was when a load throws.
		/// </summary>
		private DateTime _Modified;
		private string _PermissionFilename;
		private string _PermissionSchema;

		public string PermissionFilename {
			get { return _PermissionFilename; }
			set { _PermissionFilename = value; }
		}
		
		public string PermissionSchema {
			get { return _PermissionSchema; }
			set { _PermissionSchema = value; }
		}

		/// <summary>
		///		Reads PermissionFilename, validating it against PermissionSchema, and builds
		///		the permission table from it. A file that breaks the schema throws.
		/// </summary>
		public IDictionary<string, PermissionCategory> LoadPermissions () {
			XmlReaderSettings settings = new XmlReaderSettings ();
			settings.ValidationType = ValidationType.Schema;
			// No ValidationEventHandler is set on these settings, so a schema error comes out of
			// document.Load as an exception.
			settings.Schemas.Add (null, PermissionSchema);
			// Read before parsing, so a write that lands during the load leaves the stored time
			// older and HasChanged reports it on the next check.
			DateTime modified = File.GetLastWriteTime (PermissionFilename);
			XmlDocument document = new XmlDocument ();
			using (XmlReader reader = XmlReader.Create (PermissionFilename, settings)) {
				document.Load (reader);
			}

			IPermissionBuilder builder = new PermissionBuilder ();
			// All categories are added in a first pass over the whole document, because the
			// builder throws for a permission whose category it does not yet know.
			foreach (XmlElement category in document.GetElementsByTagName (CATEGORY)) {
				builder.AddCategory (category.GetAttribute (NAME), category.GetAttribute (VALID_ACCESS).Split (ACCESS_DELIMITER));
			}
			foreach (XmlElement role in document.GetElementsByTagName (ROLE)) {
				string roleName = role.GetAttribute (ROLE_NAME);
				// This relative path matches only permission elements under this role's granted
				// child, and each permission names its own category.
				foreach (XmlElement permission in role.SelectNodes (GRANTED + "/" + PERMISSION)) {
					builder.AddGrantedPermission (permission.GetAttribute (CATEGORY_ATTRIBUTE), roleName, permission.GetAttribute (RESOURCE), permission.GetAttribute (ACCESS).Split (ACCESS_DELIMITER));
				}
				foreach (XmlElement permission in role.SelectNodes (DENIED + "/" + PERMISSION)) {
					builder.AddDeniedPermission (permission.GetAttribute (CATEGORY_ATTRIBUTE), roleName, permission.GetAttribute (RESOURCE), permission.GetAttribute (ACCESS).Split (ACCESS_DELIMITER));
				}
			}
			// Set only after the whole table has been built.
			_Modified = modified;
			return builder.Categories;
		}

		public bool HasChanged () {
			// Any difference from the stored time, earlier or later, counts as a change.
			return File.GetLastWriteTime (PermissionFilename) != _Modified;
		}
	}
}
