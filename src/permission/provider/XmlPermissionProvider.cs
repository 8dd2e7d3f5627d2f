using System;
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
		/// <summary>
		/// The role name and the category name are both read from an attribute called "name".
		/// </summary>
		private const string ROLE = "role";
		private const string GRANTED = "granted";
		private const string DENIED = "denied";
		private const string PERMISSION = "permission";
		private const string NAME = "name";
		private const string VALID_ACCESS = "validAccess";
		private const string ROLE_NAME = "name";
		private const string RESOURCE = "resource";
		private const string ACCESS = "access";
		/// <summary>
		/// Has the same value as CATEGORY, but names an attribute rather than an element.
		/// </summary>
		private const string CATEGORY_ATTRIBUTE = "category";
		/// <summary>
		/// Separates the entries of one access attribute.
		/// </summary>
		private const char ACCESS_DELIMITER = ',';
		/// <summary>
		/// Separates the segments of a resource name.
		/// </summary>
		private const char RESOURCE_DELIMITER = '.'; 

		private static readonly ILog _Log = LogManager.GetLogger();

		/// <summary>
		/// Holds a file modification time kept by this provider.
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
	}
}
