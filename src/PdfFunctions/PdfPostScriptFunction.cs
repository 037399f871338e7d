/*
 * Parses the decoded stream of a PDF type 4 (PostScript calculator) function into a flat list of
 * operations, then runs that list against a stack of numbers and booleans each time Calculate is
 * called. LoadOperations fills the operations list once, through the recursive ParseProcedure, and
 * the PostScript setter clears and rebuilds it. Calculate clamps the inputs to Domain, pushes
 * them, runs Execute from the first entry, then pops and clamps one result per output against
 * Range. Conditionals are stored as four reserved slots holding jump targets, so Execute can
 * branch by index without building nested structures.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.PdfFunctions
{
    /// <summary>
    /// Represents PostScript calculator function.
    /// </summary>
    public class PdfPostScriptFunction : PdfFunction
    {
        /// <summary>
        /// Parsed program in execution order. It holds numbers, operator codes, jump targets and
        /// unfilled slots, and stays null until LoadOperations runs.
        /// </summary>
        private List<PdfPostScriptFunction.OperandQueue> operations;

        #region .ctor

        /// <summary>
        /// Used when reading an existing function dictionary, so the program is parsed at once and
        /// Calculate can run straight away.
        /// </summary>
        internal PdfPostScriptFunction(PdfCosDictionary optionsSet)
            : base(optionsSet)
        {
            LoadOperations();
        }

        /// <summary>
        /// Initializes new instance of PdfPostScriptFunction.
        /// </summary>
        public PdfPostScriptFunction()
            : base(new PdfCosStream())
        {
            // Type 4 marks a PostScript calculator function in the function dictionary.
            base.CosDictionary[PdfNames.FunctionType] = new PdfCosNumber(4.0);
        }

        /// <summary>
        /// Initializes new instance of PdfPostScriptFunction.
        /// </summary>
        /// <param name="postScript">PostScript.</param>
        public PdfPostScriptFunction(byte[] postScript)
            : this()
        {
            this.PostScript = postScript;

            base.CosDictionary[PdfNames.FunctionType] = new PdfCosNumber(4.0);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The position of each name in this array is the operator code that Execute switches on.
        /// Reordering or inserting entries changes which computation each name runs. The entries at
        /// positions 40 and 41 are the one-procedure and two-procedure conditionals, and position
        /// 42 is the end-of-procedure marker.
        /// </summary>
        private static string[] operatorNames = { XmlFileSite.SaveToolbox(226733), XmlFileSite.SaveToolbox(226740), XmlFileSite.SaveToolbox(226747), XmlFileSite.SaveToolbox(226754), XmlFileSite.SaveToolbox(226763), XmlFileSite.SaveToolbox(226780), XmlFileSite.SaveToolbox(226795), XmlFileSite.SaveToolbox(226804), XmlFileSite.SaveToolbox(226811), XmlFileSite.SaveToolbox(226818), XmlFileSite.SaveToolbox(226825), XmlFileSite.SaveToolbox(226832), XmlFileSite.SaveToolbox(226839), XmlFileSite.SaveToolbox(226844), XmlFileSite.SaveToolbox(226853), XmlFileSite.SaveToolbox(35865), XmlFileSite.SaveToolbox(226860), XmlFileSite.SaveToolbox(226871), XmlFileSite.SaveToolbox(226876), XmlFileSite.SaveToolbox(226881), XmlFileSite.SaveToolbox(35668), XmlFileSite.SaveToolbox(226890), XmlFileSite.SaveToolbox(168959), XmlFileSite.SaveToolbox(168964), XmlFileSite.SaveToolbox(226895), XmlFileSite.SaveToolbox(226900), XmlFileSite.SaveToolbox(226907), XmlFileSite.SaveToolbox(226914), XmlFileSite.SaveToolbox(226919), XmlFileSite.SaveToolbox(226926), XmlFileSite.SaveToolbox(226933), XmlFileSite.SaveToolbox(226938), XmlFileSite.SaveToolbox(226945), XmlFileSite.SaveToolbox(226954), XmlFileSite.SaveToolbox(226965), XmlFileSite.SaveToolbox(226972), XmlFileSite.SaveToolbox(226981), XmlFileSite.SaveToolbox(35876), XmlFileSite.SaveToolbox(226988), XmlFileSite.SaveToolbox(227005), XmlFileSite.SaveToolbox(226702), XmlFileSite.SaveToolbox(226707), XmlFileSite.SaveToolbox(226720) };

        /// <summary>
        /// Gets byte array containing PostScript.
        /// </summary>
        public byte[] PostScript
        {
            get
            {
                // Returns the stream's raw bytes as stored, not the decoded form that
                // LoadOperations reads.
                return ((PdfCosStream)base.CosDictionary).Stream;
            }
            set
            {
                if (value == null)
                {
                    // A null program is rejected before anything is changed, so the previous code
                    // and its parsed operations stay in place.
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(226644), XmlFileSite.SaveToolbox(226657));
                }
                ((PdfCosStream)base.CosDictionary).Stream = value;

                // The operations are read again from the new code, so Calculate runs it.
                operations = null;
                // Clearing the list first matters, because LoadOperations returns at once while
                // the list is non-null.
                LoadOperations();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the operation list once. Later calls do nothing until the list is set back to
        /// null. The result of ParseProcedure is not checked, so any operations parsed before a
        /// failing token stay in the list and are run by Calculate.
        /// </summary>
        internal void LoadOperations()
        {
            if (operations != null)
            {
                return;
            }

            operations = new List<PdfPostScriptFunction.OperandQueue>();

            // One token's bytes are read into this buffer at a time, and the same buffer is reused
            // across every recursive ParseProcedure call.
            byte[] buffer = new byte[64];

            // Reads from the decoded stream, so any filters on the stream have already been
            // applied to the bytes the tokenizer sees.
            AspectStack reader = new AspectStack(((PdfCosStream)base.CosDictionary).DecodedStream);

            ParseProcedure(reader, buffer);
        }

        /// <summary>
        /// Calculates function and returns the result.
        /// </summary>
        /// <param name="input">Input value.</param>
        /// <returns>Output value.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override double[] Calculate(double[] input)
        {
            // A new stack for each call, so no values carry over between calls.
            PdfPostScriptFunction.OperandStack stack = new PdfPostScriptFunction.OperandStack();

            double value;

            int index;

            // The input array must have at least InputCount entries, or indexing it throws
            // IndexOutOfRangeException.
            int inputLength = InputCount;
            int outputLength = OutputCount;

            double[] result = new double[outputLength];

            // Domain and Range are flat arrays of [min, max] pairs, one pair per input or output,
            // read at indexes 2k and 2k+1.
            double[] valuesDomain = Domain;
            double[] valuesRange = Range;

            for (index = 0; index < inputLength; index++)
            {
                // Clamps input k into its domain pair. For example, with domain [0, 1], an input
                // of 1.5 becomes 1 and -0.2 becomes 0.
                value = input[index] > valuesDomain[2 * index + 1] ? valuesDomain[2 * index + 1] : input[index] < valuesDomain[2 * index] ? valuesDomain[2 * index] : input[index];

                stack.PushNumber(value);
            }

            // Runs the whole list from index 0. It stops at the first end marker reached at this
            // level, or at the end of the list.
            Execute(stack, 0);

            // Outputs are popped in reverse, because the last value the program pushed is output
            // OutputCount-1. If the stack runs short, PopNumber yields 0 for the missing values,
            // and that 0 is then clamped like any other value.
            for (index = outputLength - 1; index >= 0; index--)
            {
                value = stack.PopNumber();

                // Clamps output k into its range pair in the same way as the inputs.
                result[index] = value > valuesRange[2 * index + 1] ? valuesRange[2 * index + 1] : value < valuesRange[2 * index] ? valuesRange[2 * index] : value;
            }

            return result;
        }

        /// <summary>
        /// Appends the tokens of one procedure level to operations, calling itself for each nested
        /// brace. It returns true only when this level's closing brace was reached, which appends
        /// the end marker. End of input, an unknown name or a malformed conditional returns false.
        /// </summary>
        private bool ParseProcedure(AspectStack reader, byte[] buffer)
        {
            bool result = true;

            int bytesRead = 0;

            DatabaseQueue token = DatabaseQueue.optionsToken;

            PdfPostScriptFunction.OperandQueue operand = null;

            // Index of the four reserved slots for the conditional being parsed. The two positions
            // below are where the first and second procedures begin in operations; -1 means no
            // such procedure has been seen.
            int scheme2position = -1;

            int subStream1Position = -1;
            int subStream2Position = -1;

            while (result)
            {
                // A negative count means the reader has no more tokens.
                bytesRead = reader.ListResource(buffer, out token);

                if (bytesRead < 0)
                {
                    result = false;

                    break;
                }

                double value;

                string operatorName;

                int operatorIndex;

                switch (token)
                {
                    // This token kind stops the parse with failure.
                    case DatabaseQueue.parentId:

                        result = false;

                        break;

                    case DatabaseQueue.optionsSet:
                    case DatabaseQueue.managerInstance:

                        // Both numeric token kinds become a Number operation holding the parsed
                        // value.
                        value = VectorDictionary.ParseNumber(buffer, 0, bytesRead);

                        operand = new PdfPostScriptFunction.OperandQueue(PdfPostScriptFunction.OperationType.Number, value);

                        this.operations.Add(operand);

                        break;

                    // An opening brace starts a procedure operand. Procedures are only kept as the
                    // bodies of a following conditional operator.
                    case DatabaseQueue.previousLock:

                        scheme2position = this.operations.Count;

                        // Four reserved slots, in the order [operator][second procedure
                        // start][first procedure start][index after the conditional], so that
                        // Execute can read i+1..i+3. Slots that are never filled keep type None,
                        // and Execute passes over them.
                        this.operations.Add(new PdfPostScriptFunction.OperandQueue());
                        this.operations.Add(new PdfPostScriptFunction.OperandQueue());
                        this.operations.Add(new PdfPostScriptFunction.OperandQueue());
                        this.operations.Add(new PdfPostScriptFunction.OperandQueue());


                        // The first procedure's operations begin right after the reserved slots.
                        subStream1Position = this.operations.Count;

                        result = ParseProcedure(reader, buffer);

                        if (result)
                        {
                            // The token after a procedure decides the form. Another brace means a
                            // second procedure, and a name must then be one of the two conditional
                            // operators.
                            bytesRead = reader.ListResource(buffer, out token);

                            if (bytesRead < 0)
                            {
                                result = false;
                            }
                            else
                            {

                                // The second procedure is placed straight after the first one's
                                // end marker.
                                if (token == DatabaseQueue.previousLock)
                                {
                                    subStream2Position = this.operations.Count;

                                    result = ParseProcedure(reader, buffer);

                                    if (!result)
                                    {
                                        break;
                                    }

                                    bytesRead = reader.ListResource(buffer, out token);

                                    if (bytesRead < 0)
                                    {
                                        result = false;

                                        break;
                                    }
                                }

                                // The conditional operator's own name is not appended, because the
                                // slot at scheme2position stands in for it.
                                if (token == DatabaseQueue.windowCount)
                                {
                                    operatorName = PageService.Instance.Decode(buffer, 0, bytesRead);

                                    // This is the name at position 40, which Execute runs as a
                                    // conditional with one procedure. It fails if two procedures
                                    // were given.
                                    if (operatorName == XmlFileSite.SaveToolbox(226702))
                                    {
                                        if (subStream2Position >= 0)
                                        {
                                            result = false;

                                            break;
                                        }

                                        // Worked layout: if the slots sit at 5..8 and the
                                        // procedure is one number, operations 9 and 10 hold that
                                        // number and its end marker. Slot 7 then gets 9 and slot 8
                                        // gets 11. Slot 6 stays None.
                                        this.operations[scheme2position].Type = PdfPostScriptFunction.OperationType.Operator;
                                        this.operations[scheme2position].Value = Array.IndexOf(operatorNames, XmlFileSite.SaveToolbox(226702));

                                        this.operations[scheme2position + 2].Type = PdfPostScriptFunction.OperationType.Position;
                                        this.operations[scheme2position + 2].Value = subStream1Position;

                                        this.operations[scheme2position + 3].Type = PdfPostScriptFunction.OperationType.Position;
                                        // After the procedure has been parsed, operations.Count is
                                        // the first index following the conditional, which is
                                        // where Execute resumes.
                                        this.operations[scheme2position + 3].Value = this.operations.Count;
                                    }
                                    else if (operatorName == XmlFileSite.SaveToolbox(226707))
                                    {
                                        // This is the name at position 41, the two-procedure
                                        // conditional, which needs the second procedure.
                                        if (subStream2Position < 0)
                                        {
                                            result = false;

                                            break;
                                        }

                                        this.operations[scheme2position].Type = PdfPostScriptFunction.OperationType.Operator;
                                        this.operations[scheme2position].Value = Array.IndexOf(operatorNames, XmlFileSite.SaveToolbox(226707));

                                        // Worked layout: with the slots at 5..8, a first procedure
                                        // at 9..10 and a second procedure at 11..12, the slots get
                                        // 11, 9 and 13. Execute runs 9 when the condition is true
                                        // and 11 when it is false.
                                        this.operations[scheme2position + 1].Type = PdfPostScriptFunction.OperationType.Position;
                                        this.operations[scheme2position + 1].Value = subStream2Position;

                                        this.operations[scheme2position + 2].Type = PdfPostScriptFunction.OperationType.Position;
                                        this.operations[scheme2position + 2].Value = subStream1Position;

                                        this.operations[scheme2position + 3].Type = PdfPostScriptFunction.OperationType.Position;
                                        this.operations[scheme2position + 3].Value = this.operations.Count;
                                    }
                                    else
                                    {
                                        // Any other name after procedures, or a token that is
                                        // neither a brace nor a name, fails the parse.
                                        result = false;
                                    }

                                }
                                else
                                {
                                    result = false;
                                }
                            }
                        }



                        break;

                    // A closing brace ends this level. The end marker appended here is what makes
                    // a nested Execute call return.
                    case DatabaseQueue.nodeToken:

                        operand = new PdfPostScriptFunction.OperandQueue();

                        operand.Type = PdfPostScriptFunction.OperationType.Operator;
                        operand.Value = Array.IndexOf(operatorNames, XmlFileSite.SaveToolbox(226720));

                        this.operations.Add(operand);

                        // Returning, rather than breaking, hands control back to the caller's loop
                        // while its reader position is kept.
                        return true;

                    // The tokenizer gives true and false kinds of their own; here they are
                    // operators like the rest.
                    case DatabaseQueue.handlerSet:
                    case DatabaseQueue.namesList:
                    case DatabaseQueue.windowCount:

                        // Names are matched exactly against operatorNames, so case and spelling
                        // must agree.
                        operatorName = PageService.Instance.Decode(buffer, 0, bytesRead);

                        operatorIndex = Array.IndexOf(operatorNames, operatorName);

                        // An unknown name stops parsing with failure.
                        if (operatorIndex < 0)
                        {
                            result = false;

                            break;
                        }

                        operand = new PdfPostScriptFunction.OperandQueue(PdfPostScriptFunction.OperationType.Operator, operatorIndex);

                        this.operations.Add(operand);

                        break;


                    default:

                        result = false;

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Interprets operations from startIndex onward on the given stack. It calls itself for
        /// conditional bodies and returns when it reaches the end marker or any other operator code
        /// it has no case for. Number entries push their value, and Position and None entries do
        /// nothing.
        /// </summary>
        private void Execute(PdfPostScriptFunction.OperandStack stack, int startIndex)
        {
            Int32 int32Value1 = 0;
            Int32 int32Value2 = 0;

            double value1 = 0;
            double value2 = 0;

            bool bool1 = true;
            bool bool2 = true;



            for (int i = startIndex; i < this.operations.Count; i++)
            {
                PdfPostScriptFunction.OperationType tokenType = this.operations[i].Type;

                switch (tokenType)
                {
                    case PdfPostScriptFunction.OperationType.Number:

                        stack.PushNumber(this.operations[i].Value);

                        break;

                    case PdfPostScriptFunction.OperationType.Operator:

                        // Each case ends with continue, which goes on to the next iteration of the
                        // for loop. Two-operand cases pop the right operand first, so for a stack
                        // holding 7 then 2, subtraction gives 7 - 2 = 5.
                        switch ((int)this.operations[i].Value)
                        {
                            case 0:

                                stack.PushNumber(Math.Abs(stack.PopNumber()));

                                continue;


                            // Pops the top value into value1 and the one below it into value2.
                            // Addition gives the same sum in either order.
                            case 1:

                                value1 = stack.PopNumber();
                                value2 = stack.PopNumber();

                                stack.PushNumber(value1 + value2);

                                continue;

                            case 2:

                                // Logical when the top is a boolean, bitwise on values truncated
                                // to Int32 otherwise. For example, 12 and 10 gives 8. The second
                                // value is popped as a boolean without checking its type.
                                if (stack.IsBooleanOnTop)
                                {
                                    bool1 = stack.PopBoolean();
                                    bool2 = stack.PopBoolean();

                                    stack.PushBoolean(bool1 && bool2);

                                    continue;
                                }
                                else
                                {
                                    int32Value1 = (Int32)stack.PopNumber();
                                    int32Value2 = (Int32)stack.PopNumber();

                                    stack.PushNumber(int32Value1 & int32Value2);

                                    continue;
                                }



                            // Gives the angle in degrees in [0, 360). For example, with -1 below 0
                            // on the stack, Atan2(-1, 0) is -90, which becomes 270.
                            case 3:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                value1 = Math.Atan2(value1, value2) * 180 / Math.PI;

                                if (value1 < 0)
                                {
                                    value1 += 360;
                                }

                                stack.PushNumber(value1);

                                continue;

                            // A positive shift moves bits left. A negative shift moves them right
                            // logically through a uint cast, so 8 with -2 gives 2 and the sign bit
                            // is not copied. C# uses only the low five bits of the shift count.
                            case 4:

                                int32Value2 = (Int32)stack.PopNumber();
                                int32Value1 = (Int32)stack.PopNumber();

                                if (int32Value2 > 0)
                                {
                                    stack.PushNumber(int32Value1 << int32Value2);
                                }
                                else if (int32Value2 < 0)
                                {
                                    stack.PushNumber((uint)int32Value1 >> -int32Value2);
                                }
                                else
                                {
                                    stack.PushNumber(int32Value1);
                                }

                                continue;

                            case 5:

                                value1 = stack.PopNumber();

                                stack.PushNumber(Math.Ceiling(value1));

                                continue;

                            case 6:

                                // Copy reads its count from the stack itself.
                                stack.Copy();

                                continue;

                            case 7:

                                value1 = stack.PopNumber();

                                stack.PushNumber(Math.Cos(value1 * Math.PI / 180));

                                continue;

                            // The Int32 cast truncates toward zero, so -2.7 becomes -2. Values
                            // outside the Int32 range give an unspecified result.
                            case 8:

                                stack.PushNumber((Int32)stack.PopNumber());

                                continue;

                            // Pops and pushes back the same number, so a boolean on top is
                            // re-tagged as a number (1 or 0).
                            case 9:

                                stack.PushNumber(stack.PopNumber());

                                continue;

                            case 10:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                // Floating division, so a zero divisor yields infinity or NaN
                                // rather than throwing.
                                stack.PushNumber(value1 / value2);

                                continue;

                            case 11:

                                stack.Duplicate();

                                continue;

                            case 12:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                // Booleans are stored as 1 and 0, so comparing true with 1 gives
                                // true.
                                stack.PushBoolean(value1 == value2);

                                continue;

                            case 13:

                                stack.Exchange();

                                continue;

                            case 14:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                // Math.Pow, so a negative base with a fractional exponent gives
                                // NaN.
                                stack.PushNumber(Math.Pow(value1, value2));

                                continue;

                            case 15:

                                stack.PushBoolean(false);

                                continue;

                            case 16:

                                value1 = stack.PopNumber();

                                stack.PushNumber(Math.Floor(value1));

                                continue;

                            case 17:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                stack.PushBoolean(value1 >= value2);

                                continue;

                            case 18:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                stack.PushBoolean(value1 > value2);

                                continue;

                            case 19:

                                int32Value2 = (Int32)stack.PopNumber();
                                int32Value1 = (Int32)stack.PopNumber();

                                // Integer division truncates toward zero, so -7 and 2 gives -3. A
                                // zero divisor throws DivideByZeroException.
                                stack.PushNumber(int32Value1 / int32Value2);

                                continue;

                            case 20:

                                // Index reads its depth from the stack itself.
                                stack.Index();

                                continue;

                            case 21:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                stack.PushBoolean(value1 <= value2);

                                continue;

                            case 22:

                                value1 = stack.PopNumber();

                                // Natural logarithm. A zero gives negative infinity and a negative
                                // value gives NaN.
                                stack.PushNumber(Math.Log(value1));

                                continue;

                            case 23:

                                value1 = stack.PopNumber();

                                stack.PushNumber(Math.Log10(value1));

                                continue;

                            case 24:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                stack.PushBoolean(value1 < value2);

                                continue;

                            case 25:

                                int32Value2 = (Int32)stack.PopNumber();
                                int32Value1 = (Int32)stack.PopNumber();

                                // The remainder takes the sign of the dividend, so -7 and 3 gives
                                // -1. A zero divisor throws.
                                stack.PushNumber(int32Value1 % int32Value2);

                                continue;

                            case 26:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                stack.PushNumber(value1 * value2);

                                continue;

                            case 27:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                stack.PushBoolean(value1 != value2);

                                continue;

                            case 28:

                                value1 = stack.PopNumber();

                                stack.PushNumber(-value1);

                                continue;

                            case 29:

                                // Boolean negation when the top is a boolean, bitwise complement
                                // of the Int32 value otherwise. For example, 5 becomes -6.
                                if (stack.IsBooleanOnTop)
                                {
                                    bool1 = stack.PopBoolean();

                                    stack.PushBoolean(!bool1);

                                    continue;
                                }
                                else
                                {
                                    int32Value1 = (Int32)stack.PopNumber();

                                    stack.PushNumber(~int32Value1);

                                    continue;
                                }

                            case 30:

                                if (stack.IsBooleanOnTop)
                                {
                                    bool1 = stack.PopBoolean();
                                    bool2 = stack.PopBoolean();

                                    stack.PushBoolean(bool1 || bool2);

                                    continue;
                                }
                                else
                                {
                                    int32Value1 = (Int32)stack.PopNumber();
                                    int32Value2 = (Int32)stack.PopNumber();

                                    stack.PushNumber(int32Value1 | int32Value2);

                                    continue;
                                }



                            case 31:

                                // Discards the top entry whatever its type.
                                stack.PopNumber();

                                continue;

                            case 32:

                                // The shift is on top and the element count below it, so for a
                                // stack holding a b c 3 1, the call is Roll(3, 1).
                                int32Value2 = (Int32)stack.PopNumber();
                                int32Value1 = (Int32)stack.PopNumber();

                                stack.Roll(int32Value1, int32Value2);

                                continue;

                            case 33:

                                value1 = stack.PopNumber();

                                // A half rounds up, to the greater integer, as PostScript's round does.
                                stack.PushNumber(Math.Floor(value1 + 0.5));

                                continue;

                            case 34:

                                value1 = stack.PopNumber();

                                stack.PushNumber(Math.Sin(value1 * Math.PI / 180));

                                continue;

                            case 35:

                                value1 = stack.PopNumber();

                                // A negative value gives NaN.
                                stack.PushNumber(Math.Sqrt(value1));

                                continue;

                            case 36:

                                value2 = stack.PopNumber();
                                value1 = stack.PopNumber();

                                stack.PushNumber(value1 - value2);

                                continue;

                            case 37:

                                stack.PushBoolean(true);

                                continue;

                            case 38:

                                // Same truncation as the cast case above.
                                value1 = stack.PopNumber();

                                stack.PushNumber((Int32)value1);

                                continue;

                            case 39:

                                // Exclusive or, chosen by the type of the top entry in the same
                                // way as the and and or cases.
                                if (stack.IsBooleanOnTop)
                                {
                                    bool1 = stack.PopBoolean();
                                    bool2 = stack.PopBoolean();

                                    stack.PushBoolean(bool1 ^ bool2);

                                    continue;
                                }
                                else
                                {
                                    int32Value1 = (Int32)stack.PopNumber();
                                    int32Value2 = (Int32)stack.PopNumber();

                                    stack.PushNumber(int32Value1 ^ int32Value2);

                                    continue;
                                }



                            case 40:

                                // If the top entry is not a boolean, PopBoolean treats any value
                                // above 0 as true.
                                bool1 = stack.PopBoolean();

                                if (bool1)
                                {
                                    // Slot i+2 holds where the procedure starts. The nested call
                                    // returns at that procedure's end marker.
                                    Execute(stack, (int)this.operations[i + 2].Value);
                                }

                                // Slot i+3 is the index after both procedures. Subtracting 1 lets
                                // the loop's i++ land exactly there, so the procedure bodies are
                                // not run again inline.
                                i = (int)this.operations[i + 3].Value - 1;

                                continue;

                            case 41:

                                bool1 = stack.PopBoolean();

                                if (bool1)
                                {
                                    Execute(stack, (int)this.operations[i + 2].Value);
                                }
                                else
                                {
                                    // Slot i+1 holds the start of the second procedure, which runs
                                    // when the condition is false.
                                    Execute(stack, (int)this.operations[i + 1].Value);
                                }

                                i = (int)this.operations[i + 3].Value - 1;
                                continue;


                            default:
                                // Reached for the end marker at position 42. It returns to the
                                // conditional that called this level, or to Calculate.
                                return;
                        }
                }

            }
        }

        /// <summary>
        /// One entry of the parsed program. Value holds a number, an operator code or a target
        /// index, depending on Type.
        /// </summary>
        private class OperandQueue
        {
            private PdfPostScriptFunction.OperationType type;
            private double value;

            internal OperandQueue()
            {
            }

            internal OperandQueue(PdfPostScriptFunction.OperationType type, double value)
            {
                this.type = type;
                this.value = value;
            }

            internal PdfPostScriptFunction.OperationType Type
            {
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                }
            }

            internal double Value
            {
                get
                {
                    return value;
                }
                set
                {
                    this.value = value;
                }
            }

            public override string ToString()
            {
                string format = XmlFileSite.SaveToolbox(227012);
                object[] arg = { type, value };

                return string.Format(format, arg);
            }
        }

        /// <summary>
        /// Operand stack kept as two parallel lists, a value and a type tag per entry, with count
        /// always equal to their length. Tag 1 marks a number and tag 0 a boolean. Booleans are
        /// stored as 1 or 0.
        /// </summary>
        private class OperandStack
        {
            #region Fields

            private List<double> values;
            private List<byte> types;
            private int count;

            #endregion

            #region .ctor

            internal OperandStack()
            {
                values = new List<double>();
                types = new List<byte>();
                count = 0;
            }

            #endregion

            #region Methods

            internal void PushNumber(double value)
            {
                values.Add(value);
                types.Add(1);
                count++;
            }

            internal void PushBoolean(bool value)
            {
                values.Add(value ? 1 : 0);
                types.Add(0);
                count++;
            }

            /// <summary>
            /// On an empty stack it returns 0 instead of throwing. Booleans pop as 1 or 0.
            /// </summary>
            internal double PopNumber()
            {
                if (count <= 0)
                {
                    return 0;
                }

                double operand = values[count - 1];

                values.RemoveAt(count - 1);
                types.RemoveAt(count - 1);

                count--;

                return operand;
            }

            /// <summary>
            /// Does nothing on an empty stack. Otherwise it repeats the top value together with its
            /// type tag.
            /// </summary>
            internal void Duplicate()
            {
                if (count <= 0)
                {
                    return;
                }

                values.Add(values[count - 1]);
                types.Add(types[count - 1]);

                count++;
            }

            /// <summary>
            /// With fewer than two entries the stack is left unchanged. Tags are swapped along with
            /// the values so booleans stay booleans.
            /// </summary>
            internal void Exchange()
            {
                if (count <= 1)
                {
                    return;
                }

                double operand = values[count - 1];
                double operand1 = values[count - 2];

                values[count - 1] = operand1;
                values[count - 2] = operand;

                byte type = types[count - 1];
                byte type1 = types[count - 2];

                types[count - 1] = type1;
                types[count - 2] = type;
            }

            /// <summary>
            /// Pops n, then pushes a copy of the entry n places below the new top. For a stack
            /// holding a b c, 0 gives c and 2 gives a. An n out of range leaves the stack with only
            /// n removed.
            /// </summary>
            internal void Index()
            {
                Int32 int32Value1 = (Int32)PopNumber();

                if (int32Value1 < 0 || int32Value1 >= count)
                {
                    return;
                }

                values.Add(values[count - int32Value1 - 1]);
                types.Add(types[count - int32Value1 - 1]);

                count++;
            }

            /// <summary>
            /// Pops n, then repeats the top n entries in order. For a stack holding a b, 2 gives a
            /// b a b. A negative n, or one larger than the stack, pushes nothing.
            /// </summary>
            internal void Copy()
            {
                Int32 int32Value1 = (Int32)PopNumber();

                if (int32Value1 < 0 || int32Value1 > count)
                {
                    return;
                }

                int valuesStart = values.Count - int32Value1;

                for (int i = 0; i < int32Value1; i++)
                {
                    values.Add(values[valuesStart + i]);
                    types.Add(types[valuesStart + i]);

                    count++;
                }
            }

            /// <summary>
            /// On an empty stack it returns false. Any stored value above 0 counts as true, so a
            /// number 0.5 pops as true.
            /// </summary>
            internal bool PopBoolean()
            {
                if (count <= 0)
                {
                    return false;
                }

                double value = values[count - 1];

                values.RemoveAt(count - 1);
                types.RemoveAt(count - 1);

                count--;

                return value > 0;
            }

            /// <summary>
            /// An empty stack reports false, so the dual-purpose operators take their numeric path.
            /// </summary>
            internal bool IsBooleanOnTop
            {
                get
                {
                    if (count <= 0)
                    {
                        return false;
                    }

                    return types[count - 1] == 0;
                }
            }

            /// <summary>
            /// Rotates the top elementCount entries by shift places toward the top. A count larger
            /// than the stack is cut down to the stack size, and a count of zero or less does
            /// nothing.
            /// </summary>
            internal void Roll(int elementCount, int shift)
            {
                if (elementCount <= 0)
                {
                    return;
                }

                if (elementCount > this.values.Count)
                {
                    elementCount = this.values.Count;
                }

                if (elementCount == 0)
                {
                    return;
                }

                // Reduces the shift to one full turn, so rolling 3 entries by 4 equals rolling by
                // 1.
                if (shift >= 0)
                {
                    shift = shift % elementCount;
                }
                else
                {
                    // Turns a negative shift into the equivalent positive one. With 3 entries, -1
                    // becomes 2. The long cast keeps the negation of int.MinValue from
                    // overflowing.
                    shift = (int)(-(long)shift % elementCount);

                    if (shift != 0)
                    {
                        shift = elementCount - shift;
                    }
                }

                // Each pass moves the top entry to the bottom of the window. For a b c with shift
                // 1, the result is c a b.
                for (int i = 0; i < shift; i++)
                {
                    double value = this.values[count - 1];
                    byte token = this.types[count - 1];

                    for (int index = count - 1; index > count - elementCount; index--)
                    {
                        this.values[index] = this.values[index - 1];
                        this.types[index] = this.types[index - 1];
                    }

                    this.values[count - elementCount] = value;
                    this.types[count - elementCount] = token;
                }
            }

            #endregion
        }

        /// <summary>
        /// None marks reserved conditional slots that were never filled, and Position marks slots
        /// holding a jump target index.
        /// </summary>
        private enum OperationType
        {
            None = 0,
            Number = 1,
            Operator = 2,
            Position = 3,
        }

        #endregion
    }
}
