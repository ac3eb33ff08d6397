/*
 * Pairs a model with ordered lists of input and output parameter names and converts the three to
 * and from a method XML element. CreateFromXml builds the model first, then requires both
 * parameter list elements, and rejects the whole method if any piece is missing or any name is
 * empty. ToXml writes the same structure in the same order, and Clone produces an independent copy
 * of the model and both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DASY.Models;
using S = System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Blocks
{
    public class Method : ICloneable
    {
        /// <summary>
        /// CreateFromXml passes false because it assigns a model read from XML right away, so
        /// building an empty one first would be wasted work.
        /// </summary>
        public Method(bool createEmptyModel = true)
        {
            InputParameters = new List<string>();
            OutputParameters = new List<string>();
            if (createEmptyModel)
                Model = new DASY.Models.Model();
        }

        #region Properties

        public IList<string> InputParameters { get; private set; }

        public Models.Model Model { get; private set; }

        public IList<string> OutputParameters { get; private set; }

        #endregion

        #region ICloneable implementation

        public object Clone()
        {
            // Model and both name lists are replaced with copies, so edits to one method's model
            // or parameters never show up in its clone.
            Method result = (Method)this.MemberwiseClone();
            result.Model = (Models.Model) Model.Clone();
            result.InputParameters = InputParameters.ToList();
            result.OutputParameters = OutputParameters.ToList();
            return result;
        }

        #endregion

        public static Method CreateFromXml(S.XElement xml)
        {
            // The model is read using the current XML format; a null model aborts here without any
            // error being reported by this method.
            Method method = new Method(false)
                                { Model = Models.Model.CreateFromXml(xml.Element("model"), Xml.CurrentFormat) };
            if (method.Model == null)
                return null;

            S.XElement xInputParameters = xml.Element("inputParameters");
            // The element is required, but it may hold no parameter children, which gives an empty
            // list.
            if (xInputParameters == null)
            {
                Global.Error("Create method from XML",
                             "XML element 'inputParameters' was not found.",
                             true, true);
                return null;
            }

            foreach (S.XElement xParameter in xInputParameters.Elements("parameter"))
            {
                string parameterName = xParameter.GetString(null);
                // An empty or absent name rejects the whole method, not just that entry, and no
                // partial method is returned.
                if (string.IsNullOrEmpty(parameterName))
                {
                    Global.Error("Create method from XML",
                                 "Wrong parameter name.",
                                 true, true);
                    return null;
                }

                method.InputParameters.Add(parameterName);
            }



            S.XElement xOutputParameters = xml.Element("outputParameters");
            if (xOutputParameters == null)
            {
                Global.Error("Create method from XML",
                             "XML element 'outputParameters' was not found.",
                             true, true);
                return null;
            }

            foreach (S.XElement xParameter in xOutputParameters.Elements("parameter"))
            {
                string parameterName = xParameter.GetString(null);
                if (string.IsNullOrEmpty(parameterName))
                {
                    Global.Error("Create method from XML",
                                 "Wrong parameter name.",
                                 true, true);
                    return null;
                }

                method.OutputParameters.Add(parameterName);
            }
            return method;
        }

        public S.XElement ToXml()
        {
            // Inputs are added after the model and before outputs, matching the elements
            // CreateFromXml looks up.
            S.XElement xMethod = new S.XElement("method", Model.ToXml());
            S.XElement xInputParameters = new S.XElement("inputParameters");
            foreach (string parameterName in InputParameters)
                xInputParameters.Add(new S.XElement("parameter", parameterName));
            S.XElement xOutputParameters = new S.XElement("outputParameters");
            foreach (string parameterName in OutputParameters)
                xOutputParameters.Add(new S.XElement("parameter", parameterName));

            xMethod.Add(xInputParameters);
            xMethod.Add(xOutputParameters);

            return xMethod;
        }
    }
}
