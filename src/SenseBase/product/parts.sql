-- 零件数据库: 一级分类, 二级/三级分类, 模型
create table TablePartsMasterType (
    PMTypeID integer primary key autoincrement,
    PMTypeName text not null,
    PMTypeMemo text
);
-- ParentID: 二级分类为 -1, 三级分类为其上级的 PSTypeID
create table TablePartsSubType (
    PSTypeID integer primary key autoincrement,
    PSTypeName text not null,
    PMTypeID integer not null,
    ParentID integer not null default -1
);
-- PartsNumber: 图片文件名(不含扩展名); PartsSpecs: 长*宽*高
create table TableParts (
    PartsID integer primary key autoincrement,
    PSTypeID integer not null,
    PartsNumber text,
    PartsName text,
    PartsSpecs text,
    PartsPrice real not null default 0
);
create view TableParts_View as
select p.PartsID, p.PartsNumber, p.PartsName, p.PartsSpecs, p.PartsPrice, p.PSTypeID, s.PSTypeName, m.PMTypeName
from TableParts p
inner join TablePartsSubType s on p.PSTypeID = s.PSTypeID
inner join TablePartsMasterType m on s.PMTypeID = m.PMTypeID;
