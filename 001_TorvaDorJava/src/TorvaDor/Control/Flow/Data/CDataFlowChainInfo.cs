/*
 * One registered use or definition: its kind, data item and owning flow node. CDataFlowAnalysis
 * fills its chain with the definitions a use sees or the uses a definition reaches.
 */
using System;
using System.Collections;

namespace TorvaDor.Control.Flow.Data
{
public class CDataFlowChainInfo {
protected short _kind = 0;
public enum Kinds {
    eUnknown = 0,
    eUse     = 1,
    eDefine  = 1 << 1
}

protected Object _accept = 0;
protected IData  _data = null;
protected ArrayList _chains = new ArrayList();
protected IDataFlow _dataflow_node = null;
public CDataFlowChainInfo(short kind, IData data, IDataFlow dataflow_node) {
    _kind  = kind;
    _accept = 0;
    _data  = data;
    _chains = new ArrayList();
    _dataflow_node = dataflow_node;
}

public CDataFlowChainInfo() {
    _kind  = 0;
    _accept = 0;
    _data  = null;
    _chains = new ArrayList();
    _dataflow_node = null;
}

/// <summary>
/// Kind 2 is Kinds.eDefine, whose chain holds uses. isUseDef tests kind 1, eUse, whose chain holds
/// definitions.
/// </summary>
public bool isDefUse() {
    return (_kind == 2);
}

public bool isUseDef() {
    return (_kind == 1);
}

public bool isKind(short kind) {
    return (_kind == kind);
}

public void setAccept(Object obj) {
    _accept = obj;
}

/// <summary>
/// Equals compares boxed numbers by value, so after setAccept(5), isAccept(5) is true.
/// </summary>
public bool isAccept(Object obj) {
    bool TRUE = true;
    return (_accept.Equals(obj) == TRUE);
}

public IData getData() {
    return _data;
}

public void addChainInfo(Object obj) {
    _chains.Add(obj);
}

public ArrayList getChain() {
    return _chains;
}

public int getDataFlowNodeId() {
    return _dataflow_node.getDataId();
}

public void setDataFlowNode(IDataFlow node) {
    _dataflow_node = node;
}

public IDataFlow getDataFlowNode() {
    return _dataflow_node;
}

}
}
