/*
 * Turns script source files into instruction lists that can be run. Each file is read from an
 * encoded .txx file when one exists, else from its .txt file, then parsed by a shared ANTLR lexer
 * and parser and turned into a ScriptUnit by ASTBuilder. Imports keep pulling in more files until
 * a pass parses nothing new. Compile then builds a fresh Domain, records every constant in it, and
 * compiles each function's statements into that function's own Instructions list. Compilation is
 * one pass that appends instructions and patches jump targets once the index they point to is
 * known, so ProcessScriptFiles must run before Compile.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ScriptEngine.LanguageUnits;

namespace ScriptEngine
{
    /// <summary>
    /// Holds the shared parser, the type tables and every parsed unit. The compile methods share
    /// instructions, currentFunctionDeclaration, blockDepth and loopDepths across their recursion,
    /// so they compile one function at a time and cannot be interleaved.
    /// </summary>
    public class Runtime
    {
        /// <summary>
        /// Created once; ProcessScriptFile replaces the lexer's input and the parser's token stream
        /// for each file, so files are parsed one after another.
        /// </summary>
        private fluid_scriptLexer lexer;
        private fluid_scriptParser parser;
        /// <summary>
        /// Replaced by each Compile call; EvaluateConstant writes into it, so it must be set before
        /// constants are evaluated.
        /// </summary>
        private Domain domain;
        /// <summary>
        /// Folder that import names are resolved under, joined with Path.Combine; it must be set
        /// before ProcessScriptFiles meets an import.
        /// </summary>
        private String importPath;
        /// <summary>
        /// This is the Instructions list of the function being compiled, not a separate list, so
        /// every index stored in a jump is a position in that function's own list.
        /// </summary>
        private List<Instruction> instructions;
        /// <summary>
        /// Read by return statements to know which return variables to load.
        /// </summary>
        private FunctionDeclaration currentFunctionDeclaration;
        // Blocks open around the statement being compiled, and that count at each enclosing loop.
        private int blockDepth;
        private Stack<int> loopDepths = new Stack<int>();

        /// <summary>
        /// One cache keyed only by name, shared by FindFunction, FindRecord and FindConstant; once
        /// a name is cached as one kind, the other two finders return null for it without scanning
        /// the units.
        /// </summary>
        public Dictionary<String, Object> Lookups
        {
            get { return lookups; }
        }
        public Dictionary<String, PrimitiveTypeImplementation> PrimitiveTypes
        {
            get { return primitiveTypes; }
        }
        public Dictionary<String, ClassTypeImplementation> ClassTypes
        {
            get { return classTypes; }
        }
        public List<ScriptFile> Files
        {
            get { return files; }
        }
        public List<ScriptUnit> ScriptUnits
        {
            get { return scriptUnits; }
        }
        public Domain Domain 
        {
            get { return domain; }
        }

        /// <summary>
        /// Replaces the domain; a later Compile call overwrites it again with a new Domain.
        /// </summary>
        public void SetDomain(Domain otherDomain)
        {
			domain = otherDomain;
        }

        private Dictionary<String, Object> lookups = new Dictionary<String, Object>();
        /// <summary>
        /// Keys are the type names CompileCall accepts as native type calls, and that
        /// GetNativePrimitiveType maps to a .NET type.
        /// </summary>
        private Dictionary<String, PrimitiveTypeImplementation> primitiveTypes = new Dictionary<String, PrimitiveTypeImplementation>();
        private Dictionary<String, ClassTypeImplementation> classTypes = new Dictionary<String, ClassTypeImplementation>();
        private List<ScriptFile> files = new List<ScriptFile>();
        private List<ScriptUnit> scriptUnits = new List<ScriptUnit>();

        /// <summary>
        /// Registers eight primitive type names and one class type. CompileCall treats these names
        /// as native type calls when no record has the same name.
        /// </summary>
        public Runtime()
        {
            lexer = new fluid_scriptLexer();
            // The parser reads from the same lexer instance that later receives each file's
            // character stream.
            parser = new fluid_scriptParser(new CommonTokenStream(lexer));
            primitiveTypes.Add("integer", new IntegerImplementation());
            primitiveTypes.Add("decimal", new DecimalImplementation());
            primitiveTypes.Add("bool", new BooleanImplementation());
            primitiveTypes.Add("string", new StringImplementation());
            primitiveTypes.Add("datetime", new DateTimeImplementation());
            primitiveTypes.Add("list", new ListImplementation());
            primitiveTypes.Add("hash", new HashImplementation());
            primitiveTypes.Add("asyncresult", new AsyncResultImplementation());
            classTypes.Add("TestClass", new ClassTypeImplementation(typeof(TestClass)));
        }

        public String ImportPath
        {
            get { return importPath; }
            set { importPath = value; }
        }

        /// <summary>
        /// First parses every file added before the call, then repeats: turns each import of each
        /// unit into a file path, lists files not yet listed, and parses the unprocessed ones. The
        /// loop stops after the first pass that parses nothing, so import chains of any depth are
        /// followed, and a file imported many times is listed only once.
        /// </summary>
        public void ProcessScriptFiles()
        {
            foreach (ScriptFile file in files)
            {
                if (!file.Processed)
                {
                    ProcessScriptFile(file);
                }
            }

            // Each pass rescans the imports of every unit, including ones already handled, because
            // units added in the previous pass bring new imports.
            Boolean loop = true;
            while (loop)
            {
                loop = false;
                foreach (ScriptUnit unit in scriptUnits)
                {
                    foreach (ScriptImport import in unit.Imports)
                    {
                        // Joins the import's path parts with dots and adds .txt under importPath;
                        // parts a and b give the file a.b.txt in that folder.
                        StringBuilder sb = new StringBuilder();
                        foreach (String str in import.Path)
                        {
                            if (sb.Length != 0)
                            {
                                sb.Append(".");
                            }
                            sb.Append(str);
                        }
                        String importPath2 = Path.Combine(importPath, sb.ToString() + ".txt");
                        Boolean load = false;
                        foreach (ScriptFile file in files)
                        {
                            // Both names are compared with a .txt extension, so a listed file
                            // matches whatever extension its FileName has. The match is plain
                            // string equality, so the same file reached through differently
                            // written paths counts as two.
                            if (Path.ChangeExtension(file.FileName, ".txt") == Path.ChangeExtension(importPath2, ".txt"))
                            {
                                load = true;
                            }
                        }
                        if (!load)
                        {
                            // The loop below parses the added file in this same pass if it is
                            // still marked unprocessed.
                            files.Add(ScriptFile.Load(importPath2));
                        }
                    }
                }
                foreach (ScriptFile file in files)
                {
                    if (!file.Processed)
                    {
                        // A newly parsed unit's imports have not been scanned yet, so another pass
                        // is needed.
                        loop = true;
                        ProcessScriptFile(file);
                    }
                }
            }
        }

        /// <summary>
        /// Points the shared lexer at the file's content, parses it as a program and adds the
        /// resulting unit. A read failure becomes ScriptFileLoadException and a parse failure
        /// ScriptFileParseException; in both cases no unit is added and the file stays unprocessed.
        /// </summary>
        public void ProcessScriptFile(ScriptFile file)
        {
            try
            {
                Boolean isEncoded = File.Exists(Path.ChangeExtension(file.FileName, ".txt"));
                Boolean isEncypted = File.Exists(Path.ChangeExtension(file.FileName, ".txx"));
                // An encoded .txx beside the file takes precedence over the .txt file.
                if (isEncypted)
                {
                    String input = null;
                    using (FileStream stream = File.OpenRead(Path.ChangeExtension(file.FileName, ".txx")))
                    {
                        input = Cipher.ReadEncodedFile(stream, Cipher.Scheme.VelnoriaScheme);
                    }
                    lexer.CharStream = new ANTLRStringStream(input);
                }
                else
                {
                    lexer.CharStream = new ANTLRFileStream(Path.ChangeExtension(file.FileName, ".txt"));
                }

                // A new token stream is needed so that the parser reads tokens from the lexer's
                // new input, not from the previous file.
                parser.TokenStream = new CommonTokenStream(lexer);
            }
            catch (Exception ex)
            {
                throw new ScriptFileLoadException(file.FileName, ex);
            }
            CommonTree t = null;
            try
            {
                // The parser is reused across files, so errors from an earlier file are cleared
                // before this one is parsed.
                parser.LastErrors.Clear();
                t = (CommonTree)parser.program().Tree;
                // A null tree or any reported error means the parse failed. The collected errors,
                // one per line, become the exception message.
                if (t == null || parser.LastErrors.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (String error in parser.LastErrors)
                    {
                        sb.Append(error + "\n");
                    }
                    throw new ScriptFileParseException(file.FileName, new Exception(sb.ToString()));
                }
            }
            catch (Exception ex)
            {
                throw new ScriptFileParseException(file.FileName, ex);
            }

            // Processed is set only after the unit is built and added, so a failure in ASTBuilder
            // leaves the file unprocessed and adds no unit.
            ScriptUnit unit = ASTBuilder.Create(t);
            scriptUnits.Add(unit);
            file.Processed = true;
        }

        /// <summary>
        /// Checks the shared cache, then scans units in parse order and caches the first function
        /// with that name, so with duplicate names the earliest unit wins. Misses are not cached,
        /// and a name cached as a record or constant gives null here.
        /// </summary>
        public FunctionDeclaration FindFunction(String name)
        {
            FunctionDeclaration resolve = null;
            if (lookups.ContainsKey(name))
            {
                if (lookups[name] is FunctionDeclaration)
                {
                    return (FunctionDeclaration)lookups[name];
                }
                return null;
            }
            foreach (ScriptUnit unit in scriptUnits)
            {
                foreach (FunctionDeclaration declaration in unit.Functions)
                {
                    if (declaration.Name == name)
                    {
                        resolve = declaration;
                        lookups.Add(name, resolve);
                        return resolve;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Works like FindFunction, over records: cache first, then the first match in parse order.
        /// A name already cached as a function or constant gives null even if a record has that
        /// name.
        /// </summary>
        public RecordDeclaration FindRecord(String name)
        {
            RecordDeclaration resolve = null;
            if (lookups.ContainsKey(name))
            {
                if (lookups[name] is RecordDeclaration)
                {
                    return (RecordDeclaration)lookups[name];
                }
                return null;
            }
            foreach (ScriptUnit unit in scriptUnits)
            {
                foreach (RecordDeclaration declaration in unit.Records)
                {
                    if (declaration.Name == name)
                    {
                        resolve = declaration;
                        lookups.Add(name, resolve);
                        return resolve;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Linear scan of the record's members with no caching; gives the first member with that
        /// name, or null.
        /// </summary>
        public MemberDeclaration FindMember(RecordDeclaration record, String name)
        {
            foreach (MemberDeclaration declaration in record.Members)
            {
                if (declaration.Name == name)
                {
                    return declaration;
                }
            }
            return null;
        }
        /// <summary>
        /// Works like FindFunction, over constants. Compile evaluates every constant without going
        /// through this cache, so the cache fills only when CompileCall resolves a constant by
        /// name.
        /// </summary>
        public ConstantDeclaration FindConstant(String name)
        {
            ConstantDeclaration resolve = null;
            if (lookups.ContainsKey(name))
            {
                if (lookups[name] is ConstantDeclaration)
                {
                    return (ConstantDeclaration)lookups[name];
                }
                return null;
            }
            foreach (ScriptUnit unit in scriptUnits)
            {
                foreach (ConstantDeclaration declaration in unit.Constants)
                {
                    if (declaration.Name == name)
                    {
                        resolve = declaration;
                        lookups.Add(name, resolve);
                        return resolve;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks only at primitive types; a class type name or an unknown name gives null.
        /// </summary>
        public Type GetNativePrimitiveType(String name)
        {
            if (primitiveTypes.ContainsKey(name))
            {
                return primitiveTypes[name].NativeType;
            }
            return null;
        }
        /// <summary>
        /// Wraps the declared data in a constant runtime value and appends it to the current
        /// domain's constants. Each call adds another entry, even for a constant evaluated before.
        /// </summary>
        public RuntimeValue EvaluateConstant(ConstantDeclaration constant)
        {
            RuntimeValue var = new RuntimeValue();
            var.Type = constant.Type;
            var.Name = constant.Name;
            var.IsConstant = true;
            var.Data = new PrimitiveRuntimeData(constant.Data);
            // Needs domain to be non-null; Compile creates it before calling this.
            domain.Constants.Add(var);
            return var;
        }
        /// <summary>
        /// Starts a fresh Domain, so an earlier Compile's constants and entry function are not
        /// carried over. It then registers every constant of every unit and compiles all functions.
        /// </summary>
        public void Compile()
        {
            domain = new Domain(this);
            foreach (ScriptUnit unit in scriptUnits)
            {
                foreach (ConstantDeclaration constant in unit.Constants)
                {
                    EvaluateConstant(constant);
                }
            }
            CompileScriptUnits();
        }
        public void CompileScriptUnits()
        {
            // main is looked up before any function is compiled, so a missing entry point throws
            // before any instruction list is changed.
            FunctionDeclaration main = FindFunction("main");
            if (main == null)
            {
                throw new ScriptRuntimeException("Main entry point function was not found");
            }
            domain.EntryFunction = main;
            foreach (ScriptUnit unit in scriptUnits)
            {
                foreach (FunctionDeclaration declaration in unit.Functions)
                {
                    // Functions are compiled in unit order. A call to a function compiled later
                    // still works, because calls are resolved from the declarations, not from
                    // compiled code.
                    CompileScriptFunction(declaration);
                }
            }
        }
        /// <summary>
        /// Rebuilds the function's instruction list from the start. It creates every argument and
        /// return variable, pushes a reference for each argument and one assignment covering them
        /// all, then compiles the body, then adds a final return that loads every return variable.
        /// For arguments a, b and return r, the list begins Create a, Create b, Create r, Ref a,
        /// Ref b, Assign(2) and ends with a Return holding Call r.
        /// </summary>
        public void CompileScriptFunction(FunctionDeclaration function)
        {
            instructions = function.Instructions;
            // Clearing the function's own list means a second compile replaces the earlier
            // instructions instead of adding to them.
            instructions.Clear();
            currentFunctionDeclaration = function;
            // Block and loop tracking start from zero for each function, since a break cannot
            // leave the function it is in.
            blockDepth = 0;
            loopDepths.Clear();
            foreach (FunctionArgumentValue arg in function.ArgumentValues)
            {
                VariableCreationInstruction ins = new VariableCreationInstruction();
                ins.Line = function.Line;
                ins.Name = arg.Name;
                ins.Type = arg.Type;
                instructions.Add(ins);
            }
            foreach (FunctionReturnValue arg in function.ReturnValues)
            {
                VariableCreationInstruction ins = new VariableCreationInstruction();
                ins.Line = function.Line;
                ins.Name = arg.Name;
                ins.Type = arg.Type;
                instructions.Add(ins);
            }
            foreach (FunctionArgumentValue arg in function.ArgumentValues)
            {
                VariableReferenceInstruction ref1 = new VariableReferenceInstruction();
                ref1.Line = function.Line;
                ref1.Name = arg.Name;
                instructions.Add(ref1);
            }
            
            // Added even when there are no arguments, with a count of zero then.
            AssigmentInstruction ass = new AssigmentInstruction();
            ass.NumberOfAssignments = function.ArgumentValues.Count;
            instructions.Add(ass);
            foreach (Statement statement in function.Statements)
            {
                CompileStatement(statement);
            }
            // This trailing return is where control ends up when the body runs off its end without
            // a return statement.
            ReturnInstruction ret = new ReturnInstruction();
            foreach (FunctionReturnValue arg in function.ReturnValues)
            {
                VariableCallInstruction ins = new VariableCallInstruction();
                ins.Line = function.Line;
                ins.Name = arg.Name;
                ret.Instructions.Add(ins);
            }
            instructions.Add(ret);
        }
        public static Object NullValue = new Object();
        /// <summary>
        /// Appends the instructions for one statement and gives back the break and continue jumps
        /// inside it whose targets are still unknown, or null when there are none. If statements
        /// and blocks pass these jumps upward; each loop patches the jumps from its body and gives
        /// back null, so a jump is bound to its innermost loop.
        /// </summary>
        public List<Instruction> CompileStatement(Statement statement)
        {
            if (statement is Expression)
            {
                // The data stack is cleared before each expression or declaration statement, so
                // values left by an earlier statement do not mix with this one.
                CleanDataStackInstruction ins = new CleanDataStackInstruction();
                ins.Line = statement.Line;
                instructions.Add(ins);
                CompileExpression(statement as Expression);
                return null;
            }
            else if (statement is VariableDeclaration)
            {
                CleanDataStackInstruction ins = new CleanDataStackInstruction();
                ins.Line = statement.Line;
                instructions.Add(ins);
                CompileVariable(statement as VariableDeclaration);
                return null;
            }
            else if (statement is ReturnStatement)
            {
                // Loads the current value of every return variable of the function being compiled;
                // a function without return values gets an empty return.
                ReturnInstruction ins = new ReturnInstruction();
                ins.Line = statement.Line;
                foreach (FunctionReturnValue arg in currentFunctionDeclaration.ReturnValues)
                {
                    VariableCallInstruction ins2 = new VariableCallInstruction();
                    ins2.Line = statement.Line;
                    ins2.Name = arg.Name;
                    ins.Instructions.Add(ins2);
                }
                instructions.Add(ins);
                return null;
            }
            else if (statement is IfStatement)
            {
                IfStatement ifstatement = statement as IfStatement;
                // The condition's value is left for the conditional jump that follows to test.
                CompileExpression(ifstatement.Condition);

                List<Instruction> breaks = new List<Instruction>();

                ConditionalJumpInstruction jump = new ConditionalJumpInstruction();
                jump.Line = statement.Line;
                instructions.Add(jump);
                // With the jump at index 10, the true branch starts at 11; without an else,
                // FalseInstructionIndex becomes the index just past the true branch.
                jump.TrueInstructionIndex = instructions.Count;
                List<Instruction> ins22 = CompileStatement(ifstatement.TrueStatement);
                if (ins22 != null)
                {
                    breaks.AddRange(ins22);
                }

                if (ifstatement.FalseStatement != null)
                {
                    // Lets the end of the true branch skip over the else branch.
                    JumpInstruction jump2 = new JumpInstruction();
                    jump2.Line = statement.Line;
                    instructions.Add(jump2);

                    jump.FalseInstructionIndex = instructions.Count;
                    ins22 = CompileStatement(ifstatement.FalseStatement);
                    if (ins22 != null)
                    {
                        breaks.AddRange(ins22);
                    }

                    // Set only after the else branch is compiled, so it points just past it.
                    jump2.InstructionIndex = instructions.Count;
                }
                else
                {
                    jump.FalseInstructionIndex = instructions.Count;
                }

                // Break and continue jumps from both branches go upward unresolved, for the
                // enclosing loop to patch.
                return breaks;
            }
            else if (statement is WhileStatement)
            {
                WhileStatement whilestatement = statement as WhileStatement;
                
                // Start of the condition: the back jump and continue both target this index, so
                // the condition is tested again before each iteration.
                int index = instructions.Count;
                CompileExpression(whilestatement.Condition);
                
                ConditionalJumpInstruction jump = new ConditionalJumpInstruction();
                jump.Line = statement.Line;
                instructions.Add(jump);
                jump.TrueInstructionIndex = instructions.Count;
                
                // Records the block depth at the loop, so a break or continue in the body knows
                // how many blocks it leaves.
                loopDepths.Push(blockDepth);
                List<Instruction> ins = CompileStatement(whilestatement.Statement);
                loopDepths.Pop();

                JumpInstruction jump2 = new JumpInstruction();
                jump2.Line = statement.Line;
                jump2.InstructionIndex = index;
                instructions.Add(jump2);

                // Set after the back jump, so a false condition and a break both land on the first
                // instruction after the loop. With the condition at 4 to 6, the jump at 7, the
                // body at 8 to 12 and the back jump at 13, the exit is 14.
                jump.FalseInstructionIndex = instructions.Count;

                if (ins != null)
                {
                    foreach (Instruction jump3 in ins)
                    {
                        // Every entry in the returned list is one of the jumps built for a break
                        // or continue statement.
                        JumpInstruction jump4 = jump3 as JumpInstruction;
                        if (jump4.Statement is BreakStatement)
                        {
                            jump4.InstructionIndex = jump.FalseInstructionIndex;
                        }
                        else if(jump4.Statement is ContinueStatement)
                        {
                            jump4.InstructionIndex = index;
                        }
                    }
                }

                return null;
            }
            else if (statement is DoWhileStatement)
            {
                DoWhileStatement dowhilestatement = statement as DoWhileStatement;

                // For do-while, the start index is the first body instruction. The body therefore
                // always runs once before the condition is tested, and a true condition goes back
                // here; continue goes to the condition.
                int index = instructions.Count;
                // The body is compiled before the condition, so the first run happens without any
                // test.
                loopDepths.Push(blockDepth);
                List<Instruction> ins = CompileStatement(dowhilestatement.Statement);
                loopDepths.Pop();
                // Continue targets the condition, so it still tests before the next iteration
                // instead of rerunning the body directly.
                int conditionIndex = instructions.Count;
                CompileExpression(dowhilestatement.Condition);
                ConditionalJumpInstruction jump = new ConditionalJumpInstruction();
                jump.Line = statement.Line;
                instructions.Add(jump);
                jump.TrueInstructionIndex = index;
                // Both a false condition and a break land on the instruction after the conditional
                // jump.
                jump.FalseInstructionIndex = instructions.Count;
                if (ins != null)
                {
                    foreach (Instruction jump3 in ins)
                    {
                        JumpInstruction jump4 = jump3 as JumpInstruction;
                        if (jump4.Statement is BreakStatement)
                        {
                            jump4.InstructionIndex = jump.FalseInstructionIndex;
                        }
                        else if (jump4.Statement is ContinueStatement)
                        {
                            jump4.InstructionIndex = conditionIndex;
                        }
                    }
                }

                return null;
            }
            else if (statement is BreakStatement)
            {
                // The target is left unset here; the enclosing loop fills it in once it knows its
                // exit index.
                JumpInstruction jump = new JumpInstruction();
                jump.Line = statement.Line;

                // The enclosing loop reads this to choose between its exit and its continue
                // target.
                jump.Statement = statement;
                List<Instruction> breaks = new List<Instruction>();
                breaks.Add(jump);

                // Variables are destroyed before the jump because the jump leaves every block up to
                // the loop body without reaching their closing DestroyVariablesInstructions.
                CompileLoopJumpDestroys();
                instructions.Add(jump);
                return breaks;
            }
            else if (statement is ContinueStatement)
            {
                JumpInstruction jump = new JumpInstruction();
                jump.Line = statement.Line;

                jump.Statement = statement;
                List<Instruction> breaks = new List<Instruction>();
                breaks.Add(jump);

                // Continue leaves the same blocks as break, so it destroys the same variables
                // before jumping.
                CompileLoopJumpDestroys();
                instructions.Add(jump);
                return breaks;
            }
            else if (statement is ForStatement)
            {
                ForStatement forstatement = statement as ForStatement;
                ForControl control = forstatement.Control;
                ForLoopControl loopcontrol = control as ForLoopControl;
                // The loop variable is created once, before the loop and outside the body's
                // blocks, and destroyed after the exit index, so it keeps its value across
                // iterations.
                if (loopcontrol.VariableInit != null)
                {
                    CompileVariable(loopcontrol.VariableInit);
                }
                foreach (Expression init in loopcontrol.Inits)
                {
                    CompileExpression(init);
                }
                // The back jump returns to this index, the seed literal at the top of the
                // condition; continue goes to the updates first.
                int index = instructions.Count;
                // A true literal seeds the condition so each condition can be ANDed onto it. With
                // no conditions the loop runs until a break; with conditions c1 and c2 the stack
                // computes (true && c1) && c2.
                LiteralInstruction ins = new LiteralInstruction();
                ins.Type = "bool";
                ins.Data = true;
                instructions.Add(ins);

                foreach (Expression cond in loopcontrol.Conditions)
                {
                    CompileExpression(cond);
                    BinaryOperationInstruction ins2 = new BinaryOperationInstruction();
                    ins2.Line = statement.Line;
                    ins2.Operation = BinaryOperator.LogicalAnd;
                    instructions.Add(ins2);
                }

                ConditionalJumpInstruction jump = new ConditionalJumpInstruction();
                jump.Line = statement.Line;
                instructions.Add(jump);
                // The body starts right after the conditional jump.
                jump.TrueInstructionIndex = instructions.Count;

                loopDepths.Push(blockDepth);
                List<Instruction> ins22 = CompileStatement(forstatement.Statement);
                loopDepths.Pop();
                // Continue jumps here so the updates run before the condition is tested again.
                int updateIndex = instructions.Count;
                foreach (Expression update in loopcontrol.Updates)
                {
                    CompileExpression(update);
                }

                JumpInstruction jump2 = new JumpInstruction();
                jump2.Line = statement.Line;
                jump2.InstructionIndex = index;
                instructions.Add(jump2);

                // Break and a false condition both land here, before the loop variable is
                // destroyed, so that destruction runs on either exit.
                jump.FalseInstructionIndex = instructions.Count;

                if (ins22 != null)
                {
                    foreach (Instruction jump3 in ins22)
                    {
                        JumpInstruction jump4 = jump3 as JumpInstruction;
                        if (jump4 != null)
                        {
                            if (jump4.Statement is BreakStatement)
                            {
                                jump4.InstructionIndex = jump.FalseInstructionIndex;
                            }
                            else if (jump4.Statement is ContinueStatement)
                            {
                                jump4.InstructionIndex = updateIndex;
                            }
                        }
                    }
                }
                // Only a variable declared in the loop control is destroyed here; variables from
                // plain init expressions stay.
                if (loopcontrol.VariableInit != null)
                {
                    VariableDestructionInstruction ins3 = new VariableDestructionInstruction();
                    ins3.Line = statement.Line;
                    ins3.Name = loopcontrol.VariableInit.Name;
                    instructions.Add(ins3);
                }

                return null;
            }
            else if (statement is Block)
            {
                Block block = statement as Block;
                List<Instruction> statements = new List<Instruction>();
                // A block brackets its statements with a save of the variable count and a destroy
                // of variables, and raises blockDepth while they compile, so break and continue
                // can count the blocks they leave.
                instructions.Add(new SaveVariableCountInstruction());
                blockDepth++;
                foreach (Statement sta in block.Statements)
                {
                    List<Instruction> ss = CompileStatement(sta);
                    if (ss != null)
                    {
                        statements.AddRange(ss);
                    }
                }
                blockDepth--;
                instructions.Add(new DestroyVariablesInstruction());
                // Break and continue jumps from the block's statements go upward unresolved.
                return statements;
            }
            // Any other statement kind adds no instructions and reports no jumps.
            return null;
        }
        /// <summary>
        /// One DestroyVariablesInstruction for each block from the innermost up to the enclosing
        /// loop's body.
        /// </summary>
        private void CompileLoopJumpDestroys()
        {
            // With no enclosing loop the floor is one below the current depth, so exactly one
            // destroy is added. For a loop pushed at depth 1, whose body block is at 2 and holds a
            // nested block at 3, a break adds two destroys, for depths 3 and 2.
            int loopDepth = loopDepths.Count > 0 ? loopDepths.Peek() : blockDepth - 1;
            for (int depth = blockDepth; depth > loopDepth; depth--)
            {
                instructions.Add(new DestroyVariablesInstruction());
            }
        }
        /// <summary>
        /// Creates the variable. With an initializer it then compiles the value first and only
        /// after that a reference to the new variable and a single assignment, the same
        /// value-then-target order CompileExpression uses.
        /// </summary>
        public void CompileVariable(VariableDeclaration exp)
        {
            VariableCreationInstruction ins = new VariableCreationInstruction();
            ins.Line = exp.Line;
            ins.Name = exp.Name;
            ins.Type = exp.Type;
            instructions.Add(ins);
            if (exp.Expression != null)
            {
                CompileExpression(exp.Expression);
                VariableReferenceInstruction ins2 = new VariableReferenceInstruction();
                ins2.Line = exp.Line;
                ins2.Name = exp.Name;

                AssigmentInstruction ins3 = new AssigmentInstruction();
                ins3.Line = exp.Line;
                ins3.NumberOfAssignments = 1;

                instructions.Add(ins2);
                instructions.Add(ins3);
            }
        }
        public void CompileFunctionCall(FunctionDeclaration function, List<Expression> arguments, Boolean firstCall, int lineNumber)
        {
            CompileFunctionCall(function.Name, arguments, firstCall, lineNumber);
        }
        /// <summary>
        /// Arguments are not compiled here; callers compile them beforehand, so only their count is
        /// recorded. IsFirstCall records whether this call starts its call chain.
        /// </summary>
        public void CompileFunctionCall(String functionName, List<Expression> arguments, Boolean firstCall, int lineNumber)
        {
            FunctionCallInstruction ins2 = new FunctionCallInstruction();
            ins2.Line = lineNumber;
            ins2.IsFirstCall = firstCall;
            ins2.NumberOfArguments = arguments.Count;
            ins2.Name = functionName;
            instructions.Add(ins2);
        }
        /// <summary>
        /// Left operand, right operand, then the operator, so the operator instruction comes after
        /// both values it works on.
        /// </summary>
        public void CompileBinary(BinaryExpression binary)
        {
            CompileBasic(binary.Left);
            CompileBasic(binary.Right);

            BinaryOperationInstruction ins = new BinaryOperationInstruction();
            ins.Line = binary.Line;
            ins.Operation = binary.Operation;
            instructions.Add(ins);
        }
        /// <summary>
        /// The operand is compiled before the operator instruction, the same postfix order as
        /// CompileBinary.
        /// </summary>
        public void CompileUnary(UnaryExpression exp)
        {
            CompileBasic(exp.BasicExpression);

            UnaryOperationInstruction ins = new UnaryOperationInstruction();
            ins.Line = exp.Line;
            ins.Operation = exp.Operation;
            instructions.Add(ins);
        }
        /// <summary>
        /// The inner expression is compiled first, then the cast to the target type name.
        /// </summary>
        public void CompileCast(CastExpression exp)
        {
            CompileExpression(exp.Expression);

            CastInstruction ins = new CastInstruction();
            ins.Line = exp.Line;
            ins.Type = exp.Type;
            instructions.Add(ins);
        }
        /// <summary>
        /// Compiles a call chain left to right. Only the first element is resolved by name; each
        /// later element is compiled as an operation on the value left by the element before it.
        /// </summary>
        public void CompileCall(CallExpression exp)
        {
            Boolean firstCall = true;
            foreach (AbstractCall call in exp.Calls)
            {
                if (call is LiteralCall)
                {
                    LiteralCall literalcall = call as LiteralCall;
                    LiteralInstruction ins = new LiteralInstruction();
                    ins.Line = literalcall.Line;
                    ins.Data = literalcall.Data;
                    ins.Type = literalcall.Type;
                    instructions.Add(ins);
                    // A literal, like a resolved name or a nested expression, ends the first
                    // position of the chain.
                    firstCall = false;
                }
                else if (call is IdentifierCall || call is ArrayCall)
                {
                    IdentifierCall idcall = call as IdentifierCall;
                    ArrayCall arraycall = call as ArrayCall;
                    // Arguments are compiled before the call or lookup that uses them, so they are
                    // on the stack ahead of it.
                    foreach (Expression arg in idcall.Arguments)
                    {
                        CompileExpression(arg);
                    }
                    if (firstCall)
                    {
                        // A first name with arguments can only be a function; any other name
                        // throws while compiling.
                        if (idcall.Arguments.Count > 0)
                        {
                            FunctionDeclaration target_function = FindFunction(idcall.Name);
                            if (target_function == null)
                            {
                                throw new ScriptRuntimeException("Unknown Function " + idcall.Name);
                            }
                            CompileFunctionCall(target_function, idcall.Arguments, true, idcall.Line);
                        }
                        else
                        {
                            // A bare first name is resolved in this order: record type, native
                            // primitive or class type, constant, function without arguments, and
                            // finally variable, so a record or type name hides a constant,
                            // function or variable with the same name.
                            RecordDeclaration record = FindRecord(idcall.Name);
                            if (record != null)
                            {
                                TypeCallInstruction ins = new TypeCallInstruction();
                                ins.Line = call.Line;
                                ins.Name = record.Name;
                                instructions.Add(ins);
                            }
                            else if (primitiveTypes.ContainsKey(idcall.Name) || classTypes.ContainsKey(idcall.Name))
                            {
                                TypeCallInstruction ins = new TypeCallInstruction();
                                ins.Line = call.Line;
                                ins.IsNative = true;
                                ins.Name = idcall.Name;
                                instructions.Add(ins);
                            }
                            else
                            {
                                ConstantDeclaration constant = FindConstant(idcall.Name);
                                if (constant != null)
                                {

                                    VariableCallInstruction ins = new VariableCallInstruction();
                                    ins.Line = call.Line;
                                    ins.IsConstant = true;
                                    ins.Name = constant.Name;
                                    instructions.Add(ins);
                                }
                                else
                                {
                                    FunctionDeclaration target_function = FindFunction(idcall.Name);
                                    if (target_function != null)
                                    {
                                        CompileFunctionCall(target_function, idcall.Arguments, true, call.Line);
                                    }
                                    else
                                    {
                                        // Any name left unresolved becomes a variable read; no
                                        // check is made here that the variable exists.
                                        VariableCallInstruction ins = new VariableCallInstruction();
                                        ins.Line = call.Line;
                                        ins.IsConstant = false;
                                        ins.Name = idcall.Name;
                                        instructions.Add(ins);
                                    }
                                }
                            }
                        }
                        firstCall = false;
                    }
                    else if (arraycall == null)
                    {
                        // Later names in the chain: new, debugprint, ++ and -- become fixed
                        // operations, and any other name becomes a call by name that is not
                        // resolved against the declarations.
                        if (idcall.Name == "new")
                        {
                            ConstructorCallInstruction ins = new ConstructorCallInstruction();
                            ins.Line = idcall.Line;
                            ins.NumberOfArguments = idcall.Arguments.Count;
                            instructions.Add(ins);
                        }
                        else if (idcall.Name == "debugprint")
                        {
                            DebugPrintCallInstruction ins = new DebugPrintCallInstruction();
                            ins.Line = idcall.Line;
                            instructions.Add(ins);
                        }
                        else if (idcall.Name == "++")
                        {
                            PostUnaryOperationInstruction ins = new PostUnaryOperationInstruction();
                            ins.Line = idcall.Line;
                            ins.Operation = UnaryOperator.Increment;
                            instructions.Add(ins);
                        }
                        else if (idcall.Name == "--")
                        {
                            PostUnaryOperationInstruction ins = new PostUnaryOperationInstruction();
                            ins.Line = idcall.Line;
                            ins.Operation = UnaryOperator.Decrement;
                            instructions.Add(ins);
                        }
                        else
                        {
                            CompileFunctionCall(idcall.Name, idcall.Arguments, false, idcall.Line);
                        }
                    }

                    // The index expression is compiled after the name's own instructions, and then
                    // the array access that uses both.
                    if (arraycall != null)
                    {
                        CompileExpression(arraycall.IndexExpression);
                        ArrayCallInstruction ins = new ArrayCallInstruction();
                        ins.Line = arraycall.Line;

                        instructions.Add(ins);
                    }
                }
                else if (call is ExpressionCall)
                {
                    // A nested expression in the chain; when it starts the chain, it counts as the
                    // first element.
                    ExpressionCall expcall = call as ExpressionCall;
                    CompileExpression(expcall.Expression);
                    firstCall = false;
                }
            }
        }
        /// <summary>
        /// Dispatches on the kind of expression; any other kind throws a plain Exception.
        /// </summary>
        public void CompileBasic(BasicExpression exp)
        {
            if (exp is BinaryExpression)
            {
                CompileBinary(exp as BinaryExpression);
            }
            else if (exp is UnaryExpression)
            {
                CompileUnary(exp as UnaryExpression);
            }
            else if (exp is CastExpression)
            {
                CompileCast(exp as CastExpression);
            }
            else if (exp is CallExpression)
            {
                CompileCall(exp as CallExpression);
            }
            else
            {
                throw new Exception();
            }
        }
        /// <summary>
        /// With an assignment, the value is compiled first, recursively, then each assigned
        /// expression, then one assignment with their count. For two targets and one value, that is
        /// the value's instructions, both targets' instructions, then Assign(2). Without an
        /// assignment, the expressions are only compiled in order.
        /// </summary>
        public void CompileExpression(Expression exp)
        {
            if (exp.Assigment != null)
            {
                // The value is itself an Expression, so a value that has its own assignment is
                // compiled, with its own assignment instruction, before the outer targets.
                CompileExpression(exp.Assigment);
            }
            foreach (BasicExpression expr in exp.AssignedExpressions)
            {
                CompileBasic(expr);
            }
            if (exp.Assigment != null)
            {
                AssigmentInstruction ins = new AssigmentInstruction();
                ins.Line = exp.Line;
                ins.NumberOfAssignments = exp.AssignedExpressions.Count;
                instructions.Add(ins);
            }
        }
    }
}
