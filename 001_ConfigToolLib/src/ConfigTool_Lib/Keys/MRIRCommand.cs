/*
 * IR command bound to a remote key, holding a main IR function and an optional remapped function
 * that is either an IR function or a macro. keyText follows the active function, with the mapped
 * one taking precedence over the main one. keyText is refreshed whenever MappedFunction is set.
 * The copy constructor clones both function maps, so the copy can be changed without touching the
 * source.
 */
using ConfigTool_Tools;
using ConfigTool_Lib.Device;

namespace ConfigTool_Lib.Keys
{
    public class MRIRCommand : MRCommandBase
    {
        #region member
        FunctionMapBase mainFunction;
        FunctionMapBase mappedFunction;
        #endregion
        #region constructor
        /// <summary>
        /// A null mainFunction leaves the command with empty text instead of the key's enum
        /// description that the base constructor set.
        /// </summary>
        public MRIRCommand(MRKeyValue key, IRFunctionMap mainFunction)
            :base(key)
        {
            this.mainFunction = mainFunction;
            if (mainFunction != null)
            {
                keyText = mainFunction.IrFunction.FunctionName;
            }
            else
            {
                keyText = string.Empty;
            }           
        }
        /// <summary>
        /// The base constructor first sets the description text, which is then replaced by the
        /// source's text.
        /// </summary>
        public MRIRCommand(MRIRCommand cmd)
            :base(cmd.MRKey)
        {
            keyText = cmd.keyText;
            mainFunction = null;
            mappedFunction = null;
            if (cmd.mainFunction != null)
            {
                //das kann nur ein irRemapkey sein
                mainFunction = new IRFunctionMap((IRFunctionMap)cmd.mainFunction);
            }
            // Only IRFunctionMap and MacroFunctionMap are cloned; a mapped function of any other
            // type leaves the copy's mappedFunction null.
            if (cmd.mappedFunction != null)
            {
                if (cmd.mappedFunction is IRFunctionMap)
                {
                    this.mappedFunction = new IRFunctionMap((IRFunctionMap)cmd.mappedFunction);
                }
                if (cmd.mappedFunction is MacroFunctionMap)
                {
                    this.mappedFunction = new MacroFunctionMap((MacroFunctionMap)cmd.mappedFunction);
                }
            }
        }
        #endregion

        #region properties
        public FunctionMapBase MainFunction
        {
            get { return mainFunction; }
        }

        public FunctionMapBase MappedFunction
        {
            get { return mappedFunction; }
            // An IR function sets keyText to its function name and a macro sets it to its device
            // name, so a macro on a device named Amp gives keyText Amp. Assigning null falls back
            // to the main function's name, and with no main function keyText stays as it was.
            set
            {
                mappedFunction = value;
                if (mappedFunction != null)
                {
                    if (mappedFunction is IRFunctionMap)
                    {
                        keyText = ((IRFunctionMap)mappedFunction).IrFunction.FunctionName;
                    }
                    else if (mappedFunction is MacroFunctionMap)
                    {
                        keyText = ((MacroFunctionMap)mappedFunction).Device.Name;
                    }
                    else
                    {
                        LibException e = new LibException(LibErrorCode.WrongFunctionMap, "Mapped Function is neither IRFunctionMap nor MacroFunktionMap:" + mappedFunction.ToString());
                        throw e;
                    }
                }
                else if (mainFunction != null)
                {
                    if (mainFunction is IRFunctionMap)
                    {
                        keyText = ((IRFunctionMap)mainFunction).IrFunction.FunctionName;
                    }
                    else
                    {
                        LibException e = new LibException(LibErrorCode.WrongFunctionMap, "Mapped Function is neither IRFunctionMap nor MacroFunktionMap:" + mappedFunction.ToString());
                        throw e;
                    }
                }
            }
        }
        #endregion

        #region debug
        /// <summary>
        /// Lists the key description and current text, then the mapped function's device and IR
        /// details if one is set, otherwise the main function's. The line guard value appears only
        /// for IR maps.
        /// </summary>
        public string DebugString()
        {
            string ret;
            ret = "IRCommand <Key=" + EnumUtil.GetMyEnumDescription(key)+ " keytxt=<" +  keyText + ">";
            if (mappedFunction != null)
            {
                ret += " remapped to device<" + mappedFunction.Device.Name + ">";
                if (mappedFunction is IRFunctionMap)
                {
                    IRFunctionMap irF = (IRFunctionMap)mappedFunction;
                    ret += " function <" + irF.IrFunction.FunctionName;
                    ret += "> lineGuard<" + irF.IrFunction.lg.ToString();
                }
            }
            else if (mainFunction != null)
            {
                ret += " device <" + mainFunction.Device.Name + ">";
                if (mainFunction is IRFunctionMap)
                {
                    IRFunctionMap irF = (IRFunctionMap)mainFunction;
                    ret += " function <" + irF.IrFunction.FunctionName + ">";
                    ret += " lineGuard<" + irF.IrFunction.lg.ToString();
                }
            }
            return ret;
        }
        #endregion
    }
}
