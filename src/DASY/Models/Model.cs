using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;

using DASY.Blocks;
using DASY.Connections;
using DASY.Expressions;
using DASY.Parameters;
using DASY.Expressions.Operations;

namespace DASY.Models
{
	/// <summary>
	/// Model class encapsulates all necessary information to simulate one working case with given parameter values.
	/// </summary>
	public class Model : ICloneable
	{
	#region Constructor
		/// <summary>
		/// Common constructor. Sets unique identifier.
		/// </summary>
		public Model()
		{
			uid = Guid.NewGuid().ToString();
			Description = string.Empty;

			WorkingDirectory = new WorkingDirectory();
		}
	#endregion

	#region Public properties
		/// <summary>
		/// Add blocks to this list.
		/// </summary>
		public IList<Block> Blocks
		{
			get { return blocks; }
		}

		/// <summary>
		/// Add connections to this list.
		/// </summary>
		public IList<Connection> Connections
		{
			get { return connections; }
		}

		/// <summary>
		/// Add constants to this list.
		/// </summary>
		public IList<Constant> Constants
		{
			get { return constants; }
		}

		/// <summary>
		/// Simple description.
		/// </summary>
		public string Description
		{
			get;
			set;
		}

		/// <summary>
		/// File name.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// Gets a value indicating whether model is empty.
		/// </summary>
		/// <value><c>true</c> if this model is empty; otherwise, <c>false</c>.</value>
		public bool IsEmpty
		{
			get
			{
				// A model with a file name counts as not empty even when it has no blocks or
				// connections.
				return blocks.Count == 0 && connections.Count == 0 && string.IsNullOrEmpty(fileName);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the model was modified. A change updates the GUI.
		/// </summary>
		public bool Modified
		{
			get { return modified; }
			set
			{
				// Only a real change calls Global.UpdateGui, so repeated sets do not redraw.
				if (modified != value)
				{
					modified = value;

					Global.UpdateGui();
				}
			}
		}

		/// <summary>
		/// Name.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets a value indicating whether model need to be saved.
		/// </summary>
		/// <value><c>true</c> if model need to be saved; otherwise, <c>false</c>.</value>
		public bool NeedToSave
		{
			get
			{
				// Connections alone without blocks or a file name do not require saving.
				return Modified && (blocks.Count > 0 || !string.IsNullOrEmpty(fileName));
			}
		}

		/// <summary>
		/// Parameter values sets.
		/// Every parameter value set defined explicit values for several parameters.
		/// While parameter value set is active, only these values can be used.
		/// </summary>
		public IList<ParametersValuesSet> ParameterSets
		{
			get { return parameterSets; }
		}

		/// <summary>
		/// Unique identifier.
		/// </summary>
		public string UID
		{
			get { return uid; }
		}

		/// <summary>
		/// Gets the working directory.
		/// </summary>
		/// <value>The working directory.</value>
		public WorkingDirectory WorkingDirectory
		{
			get;
			private set;
		}

		public ResponseSurface ResponseSurface
		{
			get;
			set;
		}
	#endregion

	#region Public methods
		/// <summary>
		/// Load model from specified file and return model object.
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <returns>Model object</returns>
		public static Model LoadFromFile(string fileName)
		{
			Global.Log(string.Format("Load model from file: {0}", fileName));

			XDocument xdoc;
			double fileFormatVersion;

			string error = Xml.LoadFromFile(fileName, out xdoc, out fileFormatVersion);
			// A null document is treated as a failure even without an error text.
			if (error != null || xdoc == null)
			{
				Global.Error("Load model from file", error);
				return null;
			}

			XElement modelElement = xdoc.Element("model");
			if (modelElement == null)
			{
				Global.Error("Model from XML", "File does not have root node 'model'.");
				return null;
			}

			Model model = CreateFromXml(modelElement, fileFormatVersion);
			if (model == null)
			{
				return null;
			}
			else
			{
				model.fileName = fileName;
				model.Name = Path.GetFileNameWithoutExtension(fileName);

				// Loading sets fields and lists directly, and a new model starts with modified =
				// true, so the flag is cleared here.
				model.Modified = false;

				Global.Log("Model loaded from file: " + fileName);
				return model;
			}
		}

		/// <summary>
		/// Checks the model. Validates the model, remove unused connections...
		/// </summary>
		/// <returns>True if all checks succesfully completed.</returns>
		public bool Check()
		{
			// A connection is unused when both blocks are null or both parameters are null. These
			// are removed only if the user agrees. Declining stops the check.
			List<Connection> remove = Connections.Where<Connection>
				(c => (c.BeginBlock == null && c.EndBlock == null) || (c.BeginParameter == null && c.EndParameter == null)).ToList();

			if (remove.Count > 0)
			{
				string unusedConnectionsMessage = string.Format(
					"There are {0} unused connections in the model. Unused connection is a connection that does not connect anything. These connections should be removed to continue. Do you want to remove them?", remove.Count);

				if (!Global.YesNoQuestion("Unused connections", unusedConnectionsMessage))
				{
					return false;
				}

				foreach (Connection connection in remove)
				{
					Connections.Remove(connection);
				}
			}

			// This runs after the unused connections are gone, so it only finds connections that
			// are open at one end. The user must fix these by hand, so the check fails.
			List<Connection> disconnected = Connections.Where<Connection>
				(c => c.BeginParameter == null || c.BeginBlock == null || c.EndParameter == null || c.EndBlock == null).ToList();
			if (disconnected.Count > 0)
			{
				string unusedConnectionsMessage = string.Format(
					"There are {0} not connected connections in the model. Not connected connection is a connection that is disconnected at least on one end. These connections should be removed or connected to continue.", disconnected.Count);

				Global.Information("Not connected connections", unusedConnectionsMessage);
				return false;
			}

			// A null helper means the model could not be prepared for the parameter check, so the
			// check fails.
			ModelHelper modelHelper = ModelHelper.New(this);
			if (modelHelper == null)
			{
				return false;
			}

			string modelCheckError = modelHelper.CheckModel();
			if (!string.IsNullOrEmpty(modelCheckError))
			{
				Global.Error("Model check: parameters", modelCheckError);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clear cache in all Simulation blocks.
		/// </summary>
		public void ClearCache()
		{
			foreach (var block in Blocks.OfType<CustomBlock>())
			{
				block.ClearCache();
			}
		}

		#region Clone methods

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public object Clone()
		{
			// MemberwiseClone shares every reference field with the original, so each list and the
			// working directory must be replaced below or both models would edit the same
			// collections. ResponseSurface stays shared.
			Model newModel = (Model)MemberwiseClone();

			// Deep copy lists.
			newModel.blocks = Blocks.Select(b => (Block)b.Clone()).ToList();
			newModel.connections = Connections.Select(c => (Connection)c.Clone()).ToList();
			newModel.constants = Constants.Select(c => (Constant)c.Clone()).ToList();
			newModel.parameterSets = ParameterSets.Select(s => (ParametersValuesSet)s.Clone()).ToList();
			newModel.WorkingDirectory = (WorkingDirectory)WorkingDirectory.Clone();

			// Restore links to the model and blocks.
			foreach (Block newBlock in newModel.Blocks)
			{
				// Cloned blocks still point to the source model until ParentModel is reset here.
				newBlock.ParentModel = newModel;
			}

			// Any stops at the first connection that cannot be restored, so later connections are
			// not attempted and only one error is reported.
			if (newModel.Connections.Any(connection => !connection.RestoreBlocksAndParameters(newModel.Blocks)))
			{
				Global.Error("Clone model", "Cannot restore connection.");
			}

			// Deep copy parameter values.
			Dictionary<string, Parameter> newParameters =
				newModel.GetAllParameters().ToDictionary(p => p.UID, p => p);
			// Parameters are matched by UID, because the cloned blocks hold new Parameter objects.
			// A key whose UID is missing from the clone's parameters throws KeyNotFoundException
			// here.
			newModel.parameterValues = parameterValues.ToDictionary(p => newParameters[p.Key.UID], p => p.Value);

			return newModel;
		}

		#endregion //Clone methods

		/// <summary>
		/// Gets all expressions (mathematical equations) in this model. Expressions are from both blocks and connections.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Expression> GetAllExpressions()
		{
			return (GetConnectionsExpressions()).Concat(GetBlocksExpressions());
		}

		/// <summary>
		/// Gets dictionary of all actually used parameters in this model with their values. Parameters under the expressions that have no effect on block output is not included in this dictionary.
		/// </summary>
		/// <returns>Dictionary of parameters and their values.</returns>
		public Dictionary<Parameter, double> GetAllParameterValues()
		{
			UpdateParameterValues();

			return parameterValues.ToDictionary(p => p.Key, p => p.Value);
		}

		/// <summary>
		/// Gets the connection to which the specified parameter is connected to.
		/// </summary>
		/// <param name="parameter">Parameter.</param>
		/// <returns>Connection.</returns>
		public Connection GetConnection(Parameter parameter)
		{
			return connections.FirstOrDefault(connection => connection.EndParameter == parameter || connection.BeginParameter == parameter);
		}

		/// <summary>
		/// Gets all expressions in connections. Connection is simple mathematical equation expressed with DifferenceOperation. Only connected connections are included.
		/// </summary>
		/// <returns>Expressions.</returns>
		public IEnumerable<Expression> GetConnectionsExpressions()
		{
			List<Expression> expressions = new List<Expression>();

			// Starts with every connection that has both parameters. Connections around a splitter
			// are removed from this list below, so each remaining one gives a direct Begin minus
			// End equation.
			List<Connection> mostBottom = new List<Connection>(
				connections.Where(c => c.BeginParameter != null && c.EndParameter != null)).ToList();

			foreach (SplitterBlock splitter in blocks.Where(b => b is SplitterBlock))
			{
				// Only the first left parameter of a splitter is used as the splitter input.
				Connection leftConnection = GetConnection(splitter.LeftParameters[0]);
				if (leftConnection == null)
				{
					continue; // Splitter cannot give results > ignore connections.
				}

				Parameter leftParam =
					leftConnection.BeginParameter == splitter.LeftParameters[0] ? leftConnection.EndParameter : leftConnection.BeginParameter;

				// The splitter's own input and output connections become no equations. Instead
				// each output is equated with the input's far end, so an input linked to A and
				// outputs linked to B and C give A - B and A - C.
				mostBottom.Remove(leftConnection);

				foreach (Parameter parameter in splitter.RightParameters)
				{
					Connection rightConnection = GetConnection(parameter);
					if (rightConnection == null)
					{
						continue; // No connection on this Splitter's output.
					}
					mostBottom.Remove(rightConnection);

					Parameter rightParam =
						rightConnection.BeginParameter == parameter ? rightConnection.EndParameter : rightConnection.BeginParameter;

					// Connections between splitters must connect equal unit.
					// This is checked in linking and reregister event handler when changing input unit for Splitter.

					Block leftBlock = leftConnection.BeginParameter == splitter.LeftParameters[0]
						? leftConnection.EndBlock
						: leftConnection.BeginBlock;

					Block rightBlock = rightConnection.BeginParameter == parameter
						? rightConnection.EndBlock
						: rightConnection.BeginBlock;

					Expression newExpression =
						OperationsFactory.CreateOperation('-', new ParameterExpression(leftParam), new ParameterExpression(rightParam));
					newExpression.OriginalExpression =
						string.Format("Connection: '{0}'.'{1}' <-> '{2}'.'{3}'",
							leftBlock == null ? "-" : leftBlock.Name, leftParam == null ? "-" : leftParam.Name,
							rightBlock == null ? "-" : rightBlock.Name, rightParam == null ? "-" : rightParam.Name);

					expressions.Add(newExpression);
				}
			}

			foreach (Connection deepestConnection in mostBottom)
			{
				// A connection that is not Connected gives no equation; the ones after it still do.
				if (!deepestConnection.Connected)
				{
					continue;
				}
				Expression newExpression = OperationsFactory.CreateOperation('-',
				    new ParameterExpression(deepestConnection.BeginParameter),
				    new ParameterExpression(deepestConnection.EndParameter));
				newExpression.OriginalExpression = string.Format("Connection: '{0}'.'{1}' <-> '{2}'.'{3}'",
				                                                 deepestConnection.BeginBlock.Name, deepestConnection.BeginParameter.Name,
				                                                 deepestConnection.EndBlock.Name, deepestConnection.EndParameter.Name);
				expressions.Add(newExpression);
			}

			return expressions;
		}

		/// <summary>
		/// Gets all distinct parameters from all expressions in this model. These include parameters from all blocks and from all parameters in connections.
		/// </summary>
		/// <returns>Parameters.</returns>
		public IEnumerable<Parameter> GetParametersFromAllExpressions()
		{
			List<Parameter> parameters = new List<Parameter>();
			foreach (Expression expression in GetAllExpressions())
			{
				parameters.AddRange(expression.GetParameters());
			}

			return parameters.Distinct().Where(p => p != null);
		}

		/// <summary>
		/// Save current model or return false if there was an error while saving.
		/// </summary>
		/// <returns>True if operation successfully completed.</returns>
		public bool Save()
		{
			// Without a file name the caller must use SaveAs. The model stays modified.
			if (string.IsNullOrEmpty(fileName))
			{
				Global.Information("Save model", "Model has no file name, please use Save As.");
				return false;
			}

			string error = Xml.SaveToFile(ToXml(), "DASY Model", fileName);
			if (error != null)
			{
				Global.Error("Save to file", error);

				return false;
			}
			else
			{
				Global.Log("Model saved to file: " + fileName);

				Modified = false;
				return true;
			}
		}

		/// <summary>
		/// Save current model with new name.
		/// </summary>
		/// <param name="newFileName">New path</param>
		public void SaveAs(string newFileName)
		{
			// There will be a new UID of the model for sure...
			string oldUid = uid;
			// The UID is replaced before the file name is checked, so an empty newFileName returns
			// with a new UID that is never written. A failed write restores the old UID.
			uid = Guid.NewGuid().ToString();

			if (string.IsNullOrEmpty(newFileName))
			{
				return;
			}

			string error = Xml.SaveToFile(ToXml(), "DASY Model", newFileName);
			if (error != null)
			{
				Global.Error("Save to file", error);
				uid = oldUid;

				return;
			}
			else
			{
				Global.Log(string.Format("Model saved to file: {0}", newFileName));

				fileName = newFileName;
				name = Path.GetFileNameWithoutExtension(newFileName);

				Modified = false;
				return;
			}
		}

		/// <summary>
		/// Try to get value of the specified parameter.
		/// </summary>
		/// <param name="parameter">Parameter to get</param>
		/// <param name="value">Value of the parameter</param>
		/// <returns>True if parameter value succesfully found</returns>
		public bool TryGetParameterValue(Parameter parameter, out double value)
		{
			// A miss can mean the dictionary is stale after blocks or connections changed, so it
			// is rebuilt once before the lookup is treated as a failure.
			if (parameterValues.TryGetValue(parameter, out value))
			{
				return true;
			}

			// We don't know why this parameter is not here...
			UpdateParameterValues();
			if (parameterValues.TryGetValue(parameter, out value))
			{
				return true;
			}

			Global.Error("Get parameter value", string.Format("Model '{0}' does not have parameter '{1}'.", Name, parameter.Name));
			return false;
		}

		/// <summary>
		/// Try to set value of the specified parameter.
		/// </summary>
		/// <param name="parameter">Parameter which value will be set.</param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool TrySetParameterValue(Parameter parameter, double value)
		{
			// The dictionary is rebuilt only when the key is missing. This avoids a full rebuild
			// on every set.
			if (!parameterValues.ContainsKey(parameter))
			{
				UpdateParameterValues();
			}

			if (!parameterValues.ContainsKey(parameter))
			{
				Global.Error("Set parameter value", string.Format("Model '{0}' does not have parameter '{1}'.", Name, parameter.Name));
				return false;
			}
			// A value written for a parameter that has a Constant is overwritten by the constant's
			// value on the next UpdateParameterValues.
			parameterValues[parameter] = value;

			return true;
		}

		#endregion //Public methods

		#region Internal methods

		/// <summary>
		/// Crate model object from the Xml structure read from the file.
		/// </summary>
		/// <param name="modelElement">Xml structure</param>
		/// <param name="formatVersion"></param>
		/// <returns>Model object</returns>
		internal static Model CreateFromXml(XElement modelElement, double formatVersion = Xml.CurrentFormat)
		{
			if (modelElement == null)
			{
				return null;
			}
			Model model = new Model();

			string uid = Xml.GetString(modelElement.Attribute("uid"), null);
			if (string.IsNullOrEmpty(uid))
			{
				Global.Warning("Create Model from XML", "Model has no unique identifier. New UID will be generated and saved on next model save.");
			}
			else
			{
				model.uid = uid;
			}

			// prev models have read-only 'name'...
			string attributeName = Xml.GetString(modelElement.Attribute("name"), null);
			if (!string.IsNullOrEmpty(attributeName))
			{
				model.name = attributeName;
			}
			
			// Get description from the model.
			model.Description = Xml.GetString(modelElement.Element("description"), string.Empty);

			// Get constants defined in the model.
			XElement constantsElement = modelElement.Element("constants");
			if (constantsElement != null)
			{
				foreach (XElement constantElement in constantsElement.Elements("constant"))
				{
					Constant constant = Constant.CreateFromXml(constantElement);
					if (constant == null)
					{
						return null;
					}

					model.Constants.Add(constant);
				}
			}

			// Load parameters only.
			List<Parameter> modelParameters = new List<Parameter>();
			XElement parametersElement = modelElement.Element("parameters");
			if (parametersElement != null)
			{
				foreach (XElement parameterElement in parametersElement.Elements("parameter"))
				{
					Parameter parameter = Parameter.CreateFromXml(parameterElement, model.Constants);
					if (parameter == null)
					{
						return null;
					}

					// Several parameter elements may share a UID. Only the first instance is kept,
					// so all blocks refer to one shared Parameter object.
					Parameter previousParameter = modelParameters.FirstOrDefault(pp => pp.UID.Equals(parameter.UID));
					if (previousParameter == null)
					{
						modelParameters.Add(parameter);
						previousParameter = parameter;
					}

					// Load parameter data of older file formats.
					if (formatVersion < 2.2)
					{
						double value;
						// Each element sharing the UID may carry a value; the last one read stays.
						if (Xml.TryGetDouble(parameterElement.Element("value"), out value))
						{
							model.parameterValues[previousParameter] = value;
						}
					}
				}
			}

			// From format 2.2 values are stored in a separate list keyed by parameter UID.
			if (formatVersion >= 2.2)
			{
				// Load parameters data.
				XElement parametersValuesElement = modelElement.Element("parameterValues");
				if (parametersValuesElement != null)
				{
					foreach (XElement parameterValueElement in parametersValuesElement.Elements("parameterValue"))
					{
						string parameterUid = Xml.GetString(parameterValueElement.Attribute("uid"), string.Empty);
						double value = Xml.GetDouble(parameterValueElement.Attribute("value"), 0.0);

						if (string.IsNullOrEmpty(parameterUid))
						{
							Global.Warning("Create Model from XML", "Parameter value in Block does not have UID.");
							continue;
						}

						Parameter parameter = modelParameters.FirstOrDefault(p => p.UID.Equals(parameterUid));
						// The UID of Global.DummyParameter is skipped without a warning, and no
						// value is stored for it.
						if (parameter == null && (!parameterUid.Equals(Global.DummyParameter.UID)))
						{
							string error = string.Format("Parameter with UID '{0}' does not exist.", parameterUid);
							Global.Warning("Create Model from XML", error);

							continue;
						}

						// Loaded parameters are shared between blocks.

						if (parameter != null)
						{
							// Add throws on a duplicate UID in the value list.
							model.parameterValues.Add(parameter, value);
						}
					}
				}
			}

			// Get blocks defined in the model.
			XElement blocksElement = modelElement.Element("blocks");
			if (blocksElement != null)
			{
				foreach (XElement blockElement in blocksElement.Elements("block"))
				{
					// Blocks take the shared parameter list, so they must be read after the
					// parameters. Connections are read after the blocks for the same reason.
					Block block = Block.CreateFromXml(blockElement, modelParameters);
					if (block == null)
					{
						return null;
					}

					block.ParentModel = model;
					model.blocks.Add(block);
				}
			}

			// Get connections defined in the model.
			XElement connectionsElement = modelElement.Element("connections");
			if (connectionsElement != null)
			{
				foreach (XElement connectionElement in connectionsElement.Elements("connection"))
				{
					Connection connection = Connection.CreateFromXml(connectionElement, model.blocks, modelParameters);
					if (connection == null)
					{
						return null;
					}

					model.connections.Add(connection);
				}
			}

			// Get parameter sets defined in the model.
			XElement setsElement = modelElement.Element("parametersValuesSets");
			if (setsElement != null)
			{
				foreach (XElement setElement in setsElement.Elements("set"))
				{
					ParametersValuesSet set = ParametersValuesSet.CreateFromXml(setElement, modelParameters);
					// A set that fails to load is skipped, while a failed constant, parameter,
					// block or connection makes the whole load return null.
					if (set != null)
					{
						model.parameterSets.Add(set);
					}
				}
			}

			// Working directory information.
			XElement directoryElement = modelElement.Element("workingDirectory");
			if (directoryElement != null)
			{
				model.WorkingDirectory = DASY.Models.WorkingDirectory.CreateFromXml(directoryElement);
			}

			// ResponseSurface information.
			XElement responseSurface = modelElement.Element("responseSurface");
			if (responseSurface != null)
			{
				model.ResponseSurface = ResponseSurface.CreateFromXml(responseSurface, modelParameters);
			}

			// This drops stored values for parameters no longer used, adds 0.0 for new ones and
			// applies constant values.
			model.UpdateParameterValues();
			return model;
		}

		/// <summary>
		/// Convert model to Xml structure.
		/// </summary>
		/// <returns>Xml structure</returns>
		internal XElement ToXml()
		{
			XElement modelElement = new XElement("model",
				new XAttribute("uid", UID),																// Model UID.
				new XAttribute("name", Name));															// Model name.

			modelElement.Add(new XElement("description", Description));									// Model description.

			XElement xmlConstants = new XElement("constants");											// Model constants.
			constants.ForEach(c => xmlConstants.Add(c.ToXml()));
			modelElement.Add(xmlConstants);

			List<Parameter> parameters = new List<Parameter>();											// Model parameters.
			// Only block parameters are written. The list is not deduplicated, so a parameter
			// shared by blocks is written more than once. The loader keeps the first copy.
			blocks.ForEach(b => parameters.AddRange(b.Parameters));
			XElement xmlParameters = new XElement("parameters");
			parameters.ForEach(p => xmlParameters.Add(p.ToXml()));
			modelElement.Add(xmlParameters);

			// Save parameters data.
			UpdateParameterValues();													// Values of the parameters.
			XElement xmlValues = new XElement("parameterValues");
			foreach (KeyValuePair<Parameter, double> parameterValue in parameterValues)
			{
				xmlValues.Add(new XElement("parameterValue",
					new XAttribute("uid", parameterValue.Key.UID),
					new XAttribute("value", parameterValue.Value)));
			}
			modelElement.Add(xmlValues);

			XElement xmlBlocks = new XElement("blocks");												// Model blocks.
			blocks.ForEach(b => xmlBlocks.Add(b.ToXml()));
			modelElement.Add(xmlBlocks);

			XElement xmlConnections = new XElement("connections");										// Model connections.
			connections.ForEach(c => xmlConnections.Add(c.ToXml()));
			modelElement.Add(xmlConnections);

			XElement xmlSets = new XElement("parametersValuesSets");									// Model parameter sets.
			parameterSets.ForEach(s => xmlSets.Add(s.ToXml()));
			modelElement.Add(xmlSets);

			modelElement.Add(WorkingDirectory.ToXml());

			if (ResponseSurface != null)
			{
				modelElement.Add(ResponseSurface.ToXml());
			}

			return modelElement;
		}

		#endregion //Internal methods

		#region Private methods

		private IEnumerable<Parameter> GetAllParameters()
		{
			List<Parameter> allParameters = new List<Parameter>();

			foreach (Block block in blocks)
			{
				allParameters.AddRange(block.Parameters);
			}

			// These include parameters that appear only inside expressions and not in any block's
			// list.
			allParameters.AddRange(GetParametersFromAllExpressions());
			return allParameters.Distinct();
		}

		private IEnumerable<Expression> GetBlocksExpressions()
		{
			List<Expression> expressions = new List<Expression>();
			foreach (Block block in blocks)
			{
				// The expressions are cloned so callers cannot change the expressions the blocks
				// hold.
				expressions.AddRange(block.Expressions.Select(e => (Expression)e.Clone()));
			}

			return expressions;
		}

		/// <summary>
		/// Update parameters list in the Model object.
		/// </summary>
		public void UpdateParameterValues()
		{
			// Clear old not used parameters.
			List<Parameter> currentParameters = GetAllParameters().ToList();
			HashSet<Parameter> currentParametersHash = new HashSet<Parameter>(currentParameters);
			// Keys are copied to a list before removal, because a dictionary cannot be changed
			// while it is being enumerated.
			List<Parameter> removeParameters = parameterValues.Keys.Where(p => !currentParametersHash.Contains(p)).ToList();
			foreach (Parameter parameter in removeParameters)
			{
				parameterValues.Remove(parameter);
			}

			HashSet<Parameter> oldParametersHash = new HashSet<Parameter>(parameterValues.Keys);
			var newParameters = currentParameters.Where(p => !oldParametersHash.Contains(p));
			foreach (Parameter parameter in newParameters)
			{
				// New parameters start at 0.0 unless a constant overrides them below.
				parameterValues.Add(parameter, 0.0);
			}

			// Update values of constants.
			foreach (Parameter parameter in currentParameters)
			{
				if (parameter.Constant != null)
				{
					// Constants always win, so any earlier value for these parameters is replaced.
					parameterValues[parameter] = parameter.Constant.Value;
				}
			}
		}

		#endregion //Private methods

		#region Private variables

		/// <summary>
		/// List of all blocks in the model.
		/// </summary>
		private List<Block> blocks = new List<Block>();

		/// <summary>
		/// List of all connections in the model.
		/// </summary>
		private List<Connection> connections = new List<Connection>();

		/// <summary>
		/// List of all constants in the model.
		/// </summary>
		private List<Constant> constants = new List<Constant>();

		/// <summary>
		/// File name.
		/// </summary>
		private string fileName;

		/// <summary>
		/// Modified.
		/// </summary>
		private bool modified = true;

		/// <summary>
		/// Name.
		/// </summary>
		private string name;

		/// <summary>
		/// List of all parameter sets in the model.
		/// </summary>
		private List<ParametersValuesSet> parameterSets = new List<ParametersValuesSet>();

		/// <summary>
		/// List of all parameter values in the model.
		/// </summary>
		private Dictionary<Parameter, double> parameterValues = new Dictionary<Parameter, double>();

		/// <summary>
		/// Unique identifier.
		/// </summary>
		private string uid;

		/// <summary>
		/// File name filter for Model.
		/// </summary>
		public const string FileNameFilter = "DASY Model (*.DASYModel)|*.DASYModel";

		#endregion //Private variables
	}
}
