using System;
using System.Collections;

namespace TorvaDor.Node
{
/// <summary>
/// 双方向階層ノードクラス
/// inputノードとoutputノードの属性を持つ。
/// </summary>

public class CMultiNode : CNode
{
#region variable 
    /// <summary>
    /// inputノードを格納する保持経路
    /// </summary>
    protected ArrayList _input_node;

    /// <summary>
    /// outputノードを格納する保持経路
    /// </summary>
    protected ArrayList _output_node;
#endregion variable 

#region constructor
    // コピーコンストラクタ
    /// <summary>
    /// <c>CMultiNode</c>を構築する
    /// </summary>
    /// <param name="org">構築済み元クラス</param>
    public CMultiNode(CMultiNode org):base((CNode)org)
    {
        // The lists are shared with org, not copied; Clone makes copies instead.
        _input_node = null;
        _output_node = null;

        try
        {
            ArrayList ai = org._input_node;
            _input_node = ai;

            ArrayList ao = org._output_node;
            _output_node = ao;
        }
        catch(NullReferenceException)
        {
            // A null org is reported as ArgumentNullException.
            throw new ArgumentNullException();
        }
    }


    /// <summary>
    /// <c>CMultiNode</c>を構築する
    /// </summary>
    public CMultiNode(int id):base(id)
    {
        _input_node = new ArrayList();
        _output_node = new ArrayList();
    }

    /// <summary>
    /// <c>CMultiNode</c>を構築する
    /// </summary>
    /// <param name="parent">親ノード</param>
    public CMultiNode(CNode parent):base(parent)
    {
        _input_node = new ArrayList();
        _output_node = new ArrayList();
    }

    /// <summary>
    /// <c>CMultiNode</c>を構築する
    /// </summary>
    public CMultiNode()
    {
        _input_node = new ArrayList();
        _output_node = new ArrayList();
    }
#endregion constructor

#region OperateMethod
    /// <summary>
    /// 本クラスのコピーである<c>Object</c>を作成し、返す。
    /// </summary>
    /// <returns>本クラスのコピー</returns>
    public override object Clone()
    {
        CMultiNode result = new CMultiNode(base.Clone() as CNode);

        // The lists are new, but the nodes in them are the same objects as in this node.
        result._input_node  = new ArrayList(this._input_node);
        result._output_node = new ArrayList(this._output_node);
        return result;
    }
#endregion OperateMethod

#region AccessMethod
    // Property " Inputs "
    /// <summary>
    /// 本クラスがInputノードを参照する
    /// </summary>
    /// <value>Inputノードのリスト</value>
    public System.Collections.ArrayList Inputs
    {
        get
        {
            return this._input_node;
        }
    }

    // Property " Outputs "
    /// <summary>
    /// 本クラスがOutputノードを参照する
    /// </summary>
    /// <value>Outputノードのリスト</value>
    public System.Collections.ArrayList Outputs
    {
        get
        {
            return this._output_node;
        }
    }
#endregion AccessMethod

    // CMultiNode的基本操作
    /// <summary>
    /// origのinput/outputノードと、スーパークラスであるCNodeを参照する。
    /// </summary>
    /// <param name="org">CMultiNode</param>
    public void set(CMultiNode org)
    {
        base.set(org);
        // As in the copy constructor, both nodes then share the same two lists.
        this._input_node    = org._input_node;
        this._output_node   = org._output_node;
    }

    /// <summary>
    /// Inputノードを追加する。
    /// </summary>
    /// <param name="obj">Inputノード</param>
    /// <remarks>
    /// <c>_input_node</c>への<c>Add(obj)</c>と等価
    /// </remarks>
    public void addInput(object obj)
    {
        _input_node.Add(obj);
    }

    /// <summary>
    /// Outputノードを追加する。
    /// </summary>
    /// <param name="obj">Outputノード</param>
    /// <remarks>
    /// <c>_output_node</c>への<c>Add(obj)</c>と等価。
    /// </remarks>
    public void addOutput(object obj)
    {
        _output_node.Add(obj);
    }

    /// <summary>
    /// 当クラスのinputノードに対して、
    /// 他の<c>ArrayList</c>を連結します。
    /// </summary>
    /// <param name="list">連結リスト</param>
    /// <remarks>
    /// 当クラスの<c>_input_node</c>への
    /// <c>AddRange(list)</c>と等価。
    /// </remarks>
    public void addInputs(System.Collections.ArrayList list)
    {
        _input_node.InsertRange(_input_node.Count, list);
    }

    /// <summary>
    /// 当クラスのoutputノードに対して、
    /// 他の<c>ArrayList</c>を連結します。
    /// </summary>
    /// <param name="list">連結リスト</param>
    /// <remarks>
    /// 当クラスの<c>_output_node</c>への
    /// <c>AddRange(list)</c>と等価。
    /// </remarks>
    public void addOutputs(System.Collections.ArrayList list)
    {
        _output_node.InsertRange(_output_node.Count, list);
    }

    /// <summary>
    /// 当クラスの_input_nodeをクリアする(virtual)
    /// </summary>
    /// <remarks>
    /// virtual構文が使用されているので、
    /// 当クラスを継承したクラスでオーバーライド可能。
    /// </remarks>
    public virtual void clearInputs()
    {
        _input_node.Clear();
    }

    /// <summary>
    /// 当クラスの_output_nodeをクリアする
    /// （virtual)
    /// </summary>
    /// <remarks>
    /// virtual構文が使用されているので、
    /// 当クラスを継承したクラスでオーバーライド可能。
    /// </remarks>
    public virtual void clearOutputs()
    {
        _output_node.Clear();
    }
}
}
