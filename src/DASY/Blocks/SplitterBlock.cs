/*
 * A block with one input, a list of outputs (two unnamed ones by default) and no expressions. Its
 * displayed text is the name of the parameter at the other end of the input connection, which
 * OnConnect and OnDisconnect keep track of. XML stores the input and each output by name and UID,
 * and loading resolves the UIDs against the given parameter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DASY.Connections;
using DASY.Parameters;
using System.Xml.Linq;

namespace DASY.Blocks
{
	public sealed class SplitterBlock : Block
	{
		private const string DefaultName = "Splitter";
		
		public SplitterBlock()
			: base(DefaultName, string.Empty)
		{
			LeftParameters.Add(new Parameter(string.Empty) { Block = this, HasLimits = false });
			
			RightParameters.Add(new Parameter(string.Empty) { Block = this, HasLimits = false });
			RightParameters.Add(new Parameter(string.Empty) { Block = this, HasLimits = false });
		}
		
		public override string BlockTypeName
		{
			get { return DefaultName; }
		}

		public int NumberOfOutputs
		{
			get { return RightParameters.Count; }
		}
		
		public override string Text
		{
			get
			{
				// Text is empty while nothing is connected to the input; the setter ignores
				// assignments.
				return Parameter == null ? string.Empty : Parameter.Name;
			}
			protected set
			{}
		}

		/// <summary>
		/// Returns whichever end of the input connection is not this block's input; for a
		/// connection from another block's output X to this input, that is X.
		/// </summary>
		private Parameter Parameter
        {
            get
            {
				if (inputConnection == null) return null;
            	
                if (inputConnection.BeginParameter != LeftParameters[0])
				{
					return inputConnection.BeginParameter;
				}
				return inputConnection.EndParameter;
            }
        }
		
		private Connection inputConnection;
		
		public override bool FromXml(XElement blockElement, IList<Parameter> parameters)
		{
			if (!base.FromXml(blockElement, parameters)) 
				return false;

			XElement inputParamE = blockElement.Element("inputParameter");
			// The input element is optional; without it the default input parameter stays.
			if (inputParamE != null)
			{
				string paramName = Xml.GetString(inputParamE.Attribute("name"), string.Empty);
				var paramUid = Xml.GetString(inputParamE.Attribute("uid"), string.Empty);
				
				if (string.IsNullOrEmpty(paramUid))
				{
					Global.Error("Create SplitterBlock from XML", string.Format("Input parameter \"{0}\" in SplitterBlock does not have UID.", paramName), true, true);
					return false;
				}
				
				// UIDs are compared after ToUpper, so case does not matter.
				var inputParam = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(paramUid.ToUpper()));
				if (inputParam == null)
				{
					Global.Error("Create SplitterBlock from XML", string.Format("Can not find following input parameter:\nName: {0}\nUID: {1}.", paramName, paramUid), true, true);
					return false;
				}
				
				LeftParameters.Clear();
				LeftParameters.Add(inputParam);
			}

			// Outputs are cleared even when 'outputParameters' is missing, so such a block loads
			// with no outputs.
			RightParameters.Clear();
			XElement rightParamsE = blockElement.Element("outputParameters");
			if (rightParamsE != null)
			{
				foreach (XElement paramE in rightParamsE.Elements("parameter"))
				{
					string paramName = Xml.GetString(paramE.Attribute("name"), string.Empty);
					var paramUid = Xml.GetString(paramE.Attribute("uid"), string.Empty);
					
					if (string.IsNullOrEmpty(paramUid))
					{
						Global.Error("Create SplitterBlock from XML", string.Format("Output parameter \"{0}\" in SplitterBlock does not have UID.", paramName), true, true);
						return false;
					}
					
					var outputParam = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(paramUid.ToUpper()));
					if (outputParam == null)
					{
						string message = string.Format("Can not find following output parameter:\nName: {0}\nUID: {1}.", paramName, paramUid);
						Global.Error("Create SplitterBlock from XML", message, true, true);
						return false;
					}
					
					RightParameters.Add(outputParam);
				}				
			}

			// Any expressions loaded by the base class are discarded.
			this.Expressions.Clear();

			return true;
		}

		public override XElement ToXml()
		{
			var blockE = base.ToXml();
			var paramsE = new XElement("outputParameters");
			foreach (var param in RightParameters)
			{
				paramsE.Add(new XElement("parameter", new XAttribute("name", param.Name), new XAttribute("uid", param.UID)));
			}
			// Requires at least one left parameter, since it writes LeftParameters[0].
			blockE.Add(new XElement("inputParameter", new XAttribute("name", LeftParameters[0].Name), new XAttribute("uid", LeftParameters[0].UID)),
			           paramsE);
			return blockE;
		}
		
		internal override void OnConnect(Connection connection)
		{
			// Any connection touching the input replaces the tracked one.
			if (connection.BeginParameter == LeftParameters[0] || connection.EndParameter == LeftParameters[0])
			{
				inputConnection = connection;
			}
		}

		internal override void OnDisconnect(Connection connection)
		{
			if (connection == inputConnection)
			{
				inputConnection = null;
			}
		}
	}
}
