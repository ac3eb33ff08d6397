/*
 * Abstract base for a model block that owns ordered left and right parameter lists, a list of
 * expressions, a location, a size and a generated UID. Blocks are created either by CreateFromType
 * or by CreateFromXml, which resolves the saved type name through Global.GetBlockType, builds the
 * instance with its parameterless constructor, runs the virtual FromXml and then points every
 * parameter's Block back at the new block. ToXml writes the same elements that FromXml reads, and
 * CustomBlock extends both by calling the base version first. Clone deep-copies parameters and
 * expressions and repoints them at the copy while keeping every UID; Copy then gives the copy and
 * its parameters fresh UIDs.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DASY.Connections;
using DASY.Expressions;
using DASY.Models;
using DASY.Parameters;
using System.Xml.Linq;

#endregion

namespace DASY.Blocks
{
    public abstract class Block : ICloneable
    {
        /// <summary>
        /// Subclasses pass a default name and text; a null or empty name throws ArgumentException,
        /// and the new GUID is later replaced by the saved uid when FromXml runs.
        /// </summary>
        protected Block(string name, string text)
        {
            RightParameters = new List<Parameter>();
            LeftParameters = new List<Parameter>();

            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Block name can not be null or empty string.");

            UID = Guid.NewGuid().ToString();
            this.name = name;
            this.text = text;
        }

        #region Dll callback delegates

        public Global.GetParametersOrderDelegate CustomGetParametersOrder { get; set; }

        #endregion

        #region Properties

        public List<Parameter> LeftParameters { get; private set; }

        /// <summary>
        /// Builds a new filtered list on each call, so adding to or removing from it never changes
        /// LeftParameters itself.
        /// </summary>
        public IList<Parameter> LeftParametersToShow { get { return LeftParameters.Where(p => p.ShowInBlock).ToList(); } }

        public Point Location { get; set; }

        private string name;
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public abstract string BlockTypeName { get; }

        public virtual IList<Parameter> Parameters
        {
            // Returns a new list with all left parameters first, then all right ones; the list is
            // a snapshot, but its Parameter objects are the block's own.
            get { return LeftParameters.Concat(RightParameters).ToList(); }
        }

        public Model ParentModel { get; set; }

        public List<Parameter> RightParameters { get; private set; }

        public IList<Parameter> RightParametersToShow
        {
            get { return RightParameters.Where(p => p.ShowInBlock).ToList(); }
        }

        public Size Size { get; set; }

        private string text;
        public virtual string Text
        {
            get { return text; }
            protected set { text = value; }
        }

        /// <summary>
        /// Set only by the constructor, FromXml and Copy; Clone keeps it unchanged.
        /// </summary>
        public string UID { get; private set; }

        #endregion

        #region Fields

        /// <summary>
        /// Not readonly because Clone assigns the copy its own list of cloned expressions.
        /// </summary>
        private List<Expression> expressions = new List<Expression>();

        #endregion

        public virtual IList<Expression> Expressions
        {
            get { return expressions; }
        }

        /// <summary>
        ///   Create block from corresponding type.
        /// </summary>
        /// <param name="type"> Type of block. </param>
        /// <returns> New instance of the block. </returns>
        public static Block CreateFromType(Type type)
        {
            // Any exception from Activator.CreateInstance, or from the cast to Block inside the
            // try, is reported through Global.Error, and null is returned instead.
            Block resultBlock = null;

            try
            {
                resultBlock = (Block) Activator.CreateInstance(type);
            }
            catch
            {
                Global.Error("Create block", "Unknown block type.", true, true);
            }

            return resultBlock;
        }

        /// <summary>
        ///   Get Block from XML element.
        /// </summary>
        /// <param name="blockElement"> XElement instance which contains details of the block. </param>
        /// <param name="parameters"> All existing parameters. </param>
        /// <returns> Block if everything is OK, null if there is an error. </returns>
        public static Block CreateFromXml(XElement blockElement, IList<Parameter> parameters)
        {
            // A missing type attribute yields null, which fails the empty check below.
            string typeName = Xml.GetString(blockElement.Attribute("type"), null);
            if (string.IsNullOrEmpty(typeName))
            {
                Global.Error("Create Block from XML", "Block must have a type.", true, true);
                return null;
            }

            Type type = Global.GetBlockType(typeName);
            if (type == null)
            {
                Global.Error("Create Block from XML",
                             string.Format("Unknown block type: '{0}'\nMaybe plugin is missing?", typeName), true, true);
                return null;
            }

            // Unlike CreateFromType, an exception thrown here is not caught; the found type must
            // have a parameterless constructor.
            var resultBlock = (Block) Activator.CreateInstance(type);
            if (!resultBlock.FromXml(blockElement, parameters))
                return null;

            // FromXml takes Parameter instances from the shared parameters list, so this makes
            // those shared objects point at the loaded block.
            foreach (Parameter parameter in resultBlock.Parameters)
                parameter.Block = resultBlock;

            return resultBlock;
        }

        public virtual IList<BaseFile> CheckFullPaths()
        {
            return null;
        }

        /// <summary>
        ///   Makes copy of block. Used internally.
        /// </summary>
        /// <returns> Object. </returns>
        public virtual object Clone()
        {
            // MemberwiseClone shares every field with the original, including ParentModel, the
            // parameter lists and CustomGetParametersOrder; the lines below replace the lists so
            // that editing the copy never changes the original's parameters or expressions.
            var newBlock = (Block) MemberwiseClone();
            newBlock.LeftParameters = LeftParameters.Select(p => (Parameter) p.Clone()).ToList();
            // The cloned parameters and expressions are pointed at newBlock.
            foreach (Parameter parameter in newBlock.LeftParameters)
                parameter.Block = newBlock;
            newBlock.RightParameters = RightParameters.Select(p => (Parameter) p.Clone()).ToList();
            foreach (Parameter parameter in newBlock.RightParameters)
                parameter.Block = newBlock;
            newBlock.expressions = expressions.Select(e => (Expression) e.Clone()).ToList();
            foreach (Expression expression in newBlock.expressions)
                expression.ChangeBlock(newBlock);
            newBlock.Size = new Size(Size.Width, Size.Height);
            newBlock.Location = new Point(Location.X, Location.Y);
            return newBlock;
        }

        /// <summary>
        ///   Copy block.
        /// </summary>
        /// <returns> Copy object. </returns>
        public Block Copy()
        {
            // Clone keeps the original UIDs; new ones are needed because FromXml looks parameters
            // up by UID with FirstOrDefault, so a duplicate UID would resolve to whichever
            // parameter comes first.
            var copyBlock = (Block) Clone();
            copyBlock.UID = Guid.NewGuid().ToString();
            foreach (Parameter parameter in copyBlock.Parameters)
                parameter.UID = Guid.NewGuid().ToString();

            return copyBlock;
        }

        /// <summary>
        ///   Edit block.
        /// </summary>
        public virtual BlockEditResult Edit()
        {
            // The default reports NotHandled; subclasses that show an editor override this and
            // return whether the model changed.
            return BlockEditResult.NotHandled;
        }

        /// <summary>
        /// Reads name, uid, text, location, size, parameter references and expressions in that
        /// order, and stops at the first error with a Global.Error message and false; values set
        /// before the failure stay on the block.
        /// </summary>
        public virtual bool FromXml(XElement blockElement, IList<Parameter> parameters)
        {
            Name = Xml.GetString(blockElement.Attribute("name"), string.Empty);
            if (string.IsNullOrEmpty(Name))
            {
                Global.Error("Create Block from XML", "Block does not have a name.", true, true);
                return false;
            }

            UID = Xml.GetString(blockElement.Attribute("uid"), string.Empty);
            if (string.IsNullOrEmpty(UID))
            {
                Global.Error("Create Block from XML", "Block does not have a unique identifier.", true, true);
                return false;
            }

            Text = Xml.GetString(blockElement.Element("text"), string.Empty);

            // A missing location element gives an empty string, which splits into a single part
            // and fails the two-part check below.
            string[] parts = Xml.GetString(blockElement.Element("location"), string.Empty).Split(',');
            if (parts.Length != 2)
            {
                Global.Error("Create Block from XML", "Block location has wrong format.", true, true);
                return false;
            }
            int x, y;
            if (!Global.TryParseInt(parts[0], out x) || !Global.TryParseInt(parts[1], out y))
            {
                Global.Error("Create Block from XML", "Block location coordinates have wrong format.", true, true);
                return false;
            }
            Location = new Point(x, y);

            parts = Xml.GetString(blockElement.Element("size"), string.Empty).Split(',');
            if (parts.Length != 2)
            {
                Global.Error("Create Block from XML", "Block size has wrong format.", true, true);
                return false;
            }
            if (!Global.TryParseInt(parts[0], out x) || !Global.TryParseInt(parts[1], out y))
            {
                Global.Error("Create Block from XML", "Block size has wrong format.", true, true);
                return false;
            }
            Size = new Size(x, y);

            // Parameters are not created here: each saved uid is looked up in the supplied
            // parameters list, and a missing leftParameters element leaves the list empty.
            LeftParameters.Clear();
            XElement leftParametersElement = blockElement.Element("leftParameters");
            if (leftParametersElement != null)
            {
                foreach (XElement parameterElement in leftParametersElement.Elements("parameter"))
                {
                    var name = Xml.GetString(parameterElement.Attribute("name"), string.Empty);
                    string uid = Xml.GetString(parameterElement.Attribute("uid"), string.Empty);
                    if (string.IsNullOrEmpty(uid))
                    {
                        Global.Error("Create Block from XML",
                                     string.Format("Parameter \"{0}\" in Block does not have UID.", name), true, true);
                        return false;
                    }
                    // The UID match ignores case by comparing both sides in upper case, and the
                    // first match wins; the name attribute is used only in error messages.
                    Parameter parameter = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(uid.ToUpper()));
                    if (parameter == null)
                    {
                        Global.Error("Create Block from XML",
                                     string.Format("Can not find following parameter:\nName: {0}\nUID: {1}.", name,
                                                   uid), true, true);
                        return false;
                    }
                    LeftParameters.Add(parameter);
                }
            }

            // Same lookup rules as for the left parameters.
            RightParameters.Clear();
            XElement rightParametersElement = blockElement.Element("rightParameters");
            if (rightParametersElement != null)
            {
                foreach (XElement parameterElement in rightParametersElement.Elements("parameter"))
                {
                    var name = Xml.GetString(parameterElement.Attribute("name"), string.Empty);
                    string uid = Xml.GetString(parameterElement.Attribute("uid"), string.Empty);
                    if (string.IsNullOrEmpty(uid))
                    {
                        Global.Error("Create Block from XML",
                                     string.Format("Parameter \"{0}\" in Block does not have UID.", name), true, true);
                        return false;
                    }
                    Parameter parameter = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(uid.ToUpper()));
                    if (parameter == null)
                    {
                        Global.Error("Create Block from XML",
                                     string.Format("Can not find following parameter:\nName: {0}\nUID: {1}.", name,
                                                   uid), true, true);
                        return false;
                    }
                    RightParameters.Add(parameter);
                }
            }

            // Expressions are read after both parameter lists and receive this block; a null
            // result aborts loading without any further message here.
            expressions.Clear();
            XElement expressionsElement = blockElement.Element("expressions");
            if (expressionsElement != null)
            {
                foreach (XElement expressionElement in expressionsElement.Elements("expression"))
                {
                    Expression expression = Expression.CreateFromXml(expressionElement, parameters, this);
                    if (expression == null)
                        return false;
                    expressions.Add(expression);
                }
            }

            return true;
        }

        /// <summary>
        /// The path is just the block name, with no model or parent prefix.
        /// </summary>
        public string GetPathInModel()
        {
            return Name;
        }

        /// <summary>
        /// Parameters are written only as name and uid references, so reading the block back needs
        /// a parameters list that contains those UIDs. Location and size are written as "x, y", for
        /// example a location of (10, 20) gives "10, 20", and the type attribute is what
        /// CreateFromXml later resolves.
        /// </summary>
        public virtual XElement ToXml()
        {
            var leftParametersElement = new XElement("leftParameters");
            foreach (Parameter parameter in LeftParameters)
            {
                leftParametersElement.Add(new XElement("parameter", new XAttribute("name", parameter.Name),
                                                   new XAttribute("uid", parameter.UID)));
            }

            var rightParametersElement = new XElement("rightParameters");
            foreach (Parameter parameter in RightParameters)
            {
                rightParametersElement.Add(new XElement("parameter", new XAttribute("name", parameter.Name),
                                                   new XAttribute("uid", parameter.UID)));
            }

            var expressionsElement = new XElement("expressions");
            foreach (Expression expression in expressions)
            {
                expressionsElement.Add(expression.ToXml());
            }
            
            return new XElement("block", new XAttribute("name", Name), new XAttribute("uid", UID), new XAttribute("type", BlockTypeName), new XElement("text", Text),
                                            new XElement("location", string.Format("{0}, {1}", Location.X, Location.Y)),
                                            new XElement("size", string.Format("{0}, {1}", Size.Width, Size.Height)),
                                            leftParametersElement, rightParametersElement, expressionsElement);
        }

        #region Internal

        /// <summary>
        /// Empty hooks that subclasses can override to react when a connection is added to or
        /// removed from the block.
        /// </summary>
        internal virtual void OnConnect(Connection connection)
        {
        }

        internal virtual void OnDisconnect(Connection connection)
        {
        }

        #endregion

        #region Nested type: BlockEditResult

        /// <summary>
        /// Result of Edit: NotHandled is the base default, and the other two values tell whether
        /// the edit changed the model.
        /// </summary>
        public enum BlockEditResult
        {
            NotHandled,
            ModelNotModified,
            ModelModified
        }

        #endregion
    }
}
