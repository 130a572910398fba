-- orgchart: the organisation database that the Org classes call, on PostgreSQL standing in for SQL Server.
-- Loaded into the database orgchart, whose search path puts the schema dbo first.
-- Every routine takes the caller's language first; it is kept for the callers and not used.
-- A SelDel routine takes an action and returns a refcursor of rows, none for DELETE; PAGE takes a
-- 1-based page index and a page size; DELETE takes the key and an optional updater, which isn't stored.
-- A NewEdt routine's EDIT finds the row by NewCode, the key it was loaded with, or by its key where
-- NewCode is empty, so an edit may change the key.
create schema dbo;
set search_path = dbo, public;

--==================================================================
-- Tables
--==================================================================
create table BDeptLevel (
	LevelID int primary key, CName varchar, EName varchar, Note varchar, LUpBy varchar, LUpDt timestamp);

create table BGrade (
	GradeID varchar primary key, CName varchar, EName varchar, LevelNo int, Note varchar, LUpBy varchar, LUpDt timestamp);

create table BPosition (
	PositionID varchar primary key, CName varchar, EName varchar, LevelNo int, Note varchar, LUpBy varchar, LUpDt timestamp);

create table BExpenseCode (
	ExpenseCode varchar primary key, LevelID int, ParentCode varchar, HasSubItem boolean, CName varchar, EName varchar,
	AreaID varchar, BUID varchar, Note varchar, LUpBy varchar, LUpDt timestamp);

create table BFactoryArea (
	AreaID varchar primary key, CName varchar, EName varchar, CountryCode varchar, State varchar, Address varchar,
	Note varchar, LUpBy varchar, LUpDt timestamp);

-- The columns stand in the order CEmployee.Save sends them; the database assigns UserID.
create table BEmployee (
	EmployeeID varchar primary key, DeptID varchar, CLastName varchar, CFirstName varchar, EFirstName varchar,
	EMidName varchar, ELastName varchar, Sex boolean, PositionID varchar, GradeID varchar, PositionSeriesID int,
	AssistantID varchar, Birthday timestamp, MarriageStatus varchar, EducationDegree varchar, InDate timestamp,
	IsExpatriate boolean, Nationality varchar, ProvinceID varchar, County varchar, EMail varchar, Telephone varchar,
	Mobile varchar, Fax varchar, Absent boolean, Status boolean, Password varchar, Note varchar, SiteID int,
	Reserve1 varchar, Reserve2 varchar, Reserve3 varchar, Reserve4 varchar, Reserve5 varchar, LUpBy varchar,
	LUpDt timestamp, UserID int generated always as identity unique);

create table BEmployeeRole (
	EmployeeID varchar, RoleID varchar, primary key (EmployeeID, RoleID));

-- The columns stand in the order CDepartment.Save sends them, less NewCode.
create table BDepartment (
	GUID varchar primary key, DeptCode varchar unique, Company varchar, CnName varchar, EnName varchar,
	EnAbbrName varchar, AdminParentDeptGuid varchar, BizParentDeptGuid varchar, BizControlParentGuid varchar,
	BUID int, LevelID int, FunctionID int, RespCenterID int, ExpenseTypeID int, ExpenseCode varchar,
	ArtificialPersonID int, SystemProfitName varchar, ManageProfitCenterID int, SiteID int, BizFormID int,
	HRPresentNum int, HROrganizingNum int, WorkDuty varchar, ValidDate timestamp, IsActive boolean,
	DeptCodeValidDate timestamp, IsDeptCodeActive boolean, InvalidDate timestamp, HasClosed boolean,
	Version varchar, Remark varchar, IsVirtual boolean, IsDashedDept boolean, CreateBy varchar,
	CreateDate timestamp, LastUpdateBy varchar, LastUpdateDate timestamp, HRPresentSupvNum int,
	HROrganizingSupvNum int, IsFunctionUnit boolean, FuctionUnitLevel int, SortIndex int, BUCode varchar);

create table Supervisor (
	SupvID int primary key, SupvName varchar, SupvEmployeeCode varchar, SupvPostCode int, Email varchar);

-- A link's SupvPostTypeCode is 1 for the department's supervisor, 2 for an agent.
create table DepartmentSupervisor (
	DepartmentSupervisorID int generated always as identity primary key, DeptGUID varchar, SupvID int,
	SupvPostTitleCode int, SupvPostTypeCode int, AuthorizedRankID int);

create table BDeptCOSupv (
	DeptID varchar primary key, DeptName varchar, SupvID varchar, SupvName varchar, COEarlier boolean, Note varchar);

--==================================================================
-- Views
--==================================================================
-- DeptLevel: the level code is the level's English name.
create view DeptLevel as
	select LevelID, EName LevelCode, CName, EName from BDeptLevel;

create view BGrade_vw as
	select * from BGrade;

create view DepartSupervisor_vw as
	select d.GUID DeptGUID, d.DeptCode DeptID, s.SupvEmployeeCode EmpNo, s.SupvName EmpName, l.DepartmentSupervisorID
	from DepartmentSupervisor l join Supervisor s on s.SupvID = l.SupvID join BDepartment d on d.GUID = l.DeptGUID
	where l.SupvPostTypeCode = 1;

-- Department: the rows as the classes read them, with the admin parent's code (ParentID) and the employee
-- codes of the department's first supervisor (SupvID) and first agent (AgentID1).
create view Department as
	select d.*,
		(select p.DeptCode from BDepartment p where p.GUID = d.AdminParentDeptGuid) ParentID,
		(select v.EmpNo from DepartSupervisor_vw v where v.DeptGUID = d.GUID
			order by v.DepartmentSupervisorID limit 1) SupvID,
		(select s.SupvEmployeeCode from DepartmentSupervisor l join Supervisor s on s.SupvID = l.SupvID
			where l.DeptGUID = d.GUID and l.SupvPostTypeCode = 2 order by l.DepartmentSupervisorID limit 1) AgentID1
	from BDepartment d;

create view NewDepartment_vw as
	select * from Department;

create view BEmployee_vw as
	select e.*, e.EmployeeID EmpNo, d.CnName DeptName, d.CnName CDeptName, p.CName PositionName
	from BEmployee e left join BDepartment d on d.DeptCode = e.DeptID left join BPosition p on p.PositionID = e.PositionID;

create view NewEmployee_vw as
	select e.EmployeeID, d.LevelID, e.EMail Email,
		concat_ws(' ', nullif(e.CLastName || e.CFirstName, ''), nullif(e.EFirstName, ''), nullif(e.ELastName, '')) EmpName
	from BEmployee e left join BDepartment d on d.DeptCode = e.DeptID;

--==================================================================
-- Shared by the SelDel routines
--==================================================================
-- PAGE's rows (PAGE_FE's too): skip the pages before the 1-based page index; other actions take every row.
create function PageOffset_fn(psAction varchar, psIndex varchar, psSize varchar) returns int language sql as
	$$ select case when psAction like 'PAGE%' then (psIndex::int - 1) * psSize::int else 0 end $$;

create function PageLimit_fn(psAction varchar, psSize varchar) returns int language sql as
	$$ select case when psAction like 'PAGE%' then psSize::int end $$;

-- SelDel_fn: the actions of one table found by one key column. EXISTS and ONE: by the key; ALL; PAGE;
-- DELETE: removes the row of the key. psTable and psKeyCol are the schema's own lower-case names.
create function SelDel_fn(psTable varchar, psKeyCol varchar, psAction varchar, psKey varchar, psArg varchar)
returns refcursor language plpgsql as $$
declare loCur refcursor;
begin
	if psAction = 'DELETE' then
		execute format('delete from %I where %I::varchar = $1', psTable, psKeyCol) using psKey;
	elsif psAction = 'EXISTS' then
		open loCur for execute format('select exists(select 1 from %I where %I::varchar = $1)', psTable, psKeyCol) using psKey;
	else
		open loCur for execute format('select * from %I where $1 in (''ALL'', ''PAGE'') or %I::varchar = $2 order by %I offset $3 limit $4',
			psTable, psKeyCol, psKeyCol)
			using psAction, psKey, PageOffset_fn(psAction, psKey, psArg), PageLimit_fn(psAction, psArg);
	end if;
	return loCur;
end $$;

-- NameLevelNewEdt_fn: NEW and EDIT of a table of (key, CName, EName, LevelNo, Note, LUpBy, LUpDt), grades and positions.
create function NameLevelNewEdt_fn(psTable varchar, psKeyCol varchar, psAction varchar, psKey varchar, psCName varchar,
	psEName varchar, pnLevelNo int, psNote varchar, psLUpBy varchar, pdLUpDt timestamp, psNewCode varchar)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		execute format('insert into %I values ($1, $2, $3, $4, $5, $6, $7)', psTable)
			using psKey, psCName, psEName, pnLevelNo, psNote, psLUpBy, pdLUpDt;
	else
		execute format('update %I set %I = $1, CName = $2, EName = $3, LevelNo = $4, Note = $5, LUpBy = $6, LUpDt = $7 where %I = $8',
			psTable, psKeyCol, psKeyCol)
			using psKey, psCName, psEName, pnLevelNo, psNote, psLUpBy, pdLUpDt, coalesce(nullif(psNewCode, ''), psKey);
	end if;
end $$;

--==================================================================
-- Department levels, grades, positions, expense codes, factory areas
--==================================================================
create function BDeptLevelSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language sql as $$ select SelDel_fn('bdeptlevel', 'levelid', psAction, psKey, psArg) $$;

create function BDeptLevelNewEdt_sp(psLang varchar, psAction varchar, pnLevelID int, psCName varchar, psEName varchar,
	psNote varchar, psLUpBy varchar, pdLUpDt timestamp, pnNewCode int)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		insert into BDeptLevel values (pnLevelID, psCName, psEName, psNote, psLUpBy, pdLUpDt);
	else
		update BDeptLevel set LevelID = pnLevelID, CName = psCName, EName = psEName, Note = psNote, LUpBy = psLUpBy,
			LUpDt = pdLUpDt
			where LevelID = coalesce(nullif(pnNewCode, 0), pnLevelID);
	end if;
end $$;

create function BGradeSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language sql as $$ select SelDel_fn('bgrade', 'gradeid', psAction, psKey, psArg) $$;

create function BGradeNewEdt_sp(psLang varchar, psAction varchar, psGradeID varchar, psCName varchar, psEName varchar,
	pnLevelNo int, psNote varchar, psLUpBy varchar, pdLUpDt timestamp, psNewCode varchar)
returns void language sql as
	$$ select NameLevelNewEdt_fn('bgrade', 'gradeid', psAction, psGradeID, psCName, psEName, pnLevelNo, psNote, psLUpBy,
		pdLUpDt, psNewCode) $$;

create function BPositionSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language sql as $$ select SelDel_fn('bposition', 'positionid', psAction, psKey, psArg) $$;

create function BPositionNewEdt_sp(psLang varchar, psAction varchar, psPositionID varchar, psCName varchar, psEName varchar,
	pnLevelNo int, psNote varchar, psLUpBy varchar, pdLUpDt timestamp, psNewCode varchar)
returns void language sql as
	$$ select NameLevelNewEdt_fn('bposition', 'positionid', psAction, psPositionID, psCName, psEName, pnLevelNo, psNote,
		psLUpBy, pdLUpDt, psNewCode) $$;

create function BExpenseCodeSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language sql as $$ select SelDel_fn('bexpensecode', 'expensecode', psAction, psKey, psArg) $$;

create function BExpenseCodeNewEdt_sp(psLang varchar, psAction varchar, psExpenseCode varchar, pnLevelID int,
	psParentCode varchar, pbHasSubItem boolean, psCName varchar, psEName varchar, psAreaID varchar, psBUID varchar,
	psNote varchar, psLUpBy varchar, pdLUpDt timestamp, psNewCode varchar)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		insert into BExpenseCode values (psExpenseCode, pnLevelID, psParentCode, pbHasSubItem, psCName, psEName, psAreaID,
			psBUID, psNote, psLUpBy, pdLUpDt);
	else
		update BExpenseCode set ExpenseCode = psExpenseCode, LevelID = pnLevelID, ParentCode = psParentCode,
			HasSubItem = pbHasSubItem, CName = psCName, EName = psEName, AreaID = psAreaID, BUID = psBUID, Note = psNote,
			LUpBy = psLUpBy, LUpDt = pdLUpDt
			where ExpenseCode = coalesce(nullif(psNewCode, ''), psExpenseCode);
	end if;
end $$;

create function BFactoryAreaSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language sql as $$ select SelDel_fn('bfactoryarea', 'areaid', psAction, psKey, psArg) $$;

create function BFactoryAreaNewEdt_sp(psLang varchar, psAction varchar, psAreaID varchar, psCName varchar, psEName varchar,
	psCountryCode varchar, psState varchar, psAddress varchar, psNote varchar, psLUpBy varchar, pdLUpDt timestamp,
	psNewCode varchar)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		insert into BFactoryArea values (psAreaID, psCName, psEName, psCountryCode, psState, psAddress, psNote, psLUpBy,
			pdLUpDt);
	else
		update BFactoryArea set AreaID = psAreaID, CName = psCName, EName = psEName, CountryCode = psCountryCode,
			State = psState, Address = psAddress, Note = psNote, LUpBy = psLUpBy, LUpDt = pdLUpDt
			where AreaID = coalesce(nullif(psNewCode, ''), psAreaID);
	end if;
end $$;

--==================================================================
-- Employees
--==================================================================
-- The _FE forms (EXISTS_FE, ALL_FE, PAGE_FE) see formal employees only, those in service (Status 1);
-- DEL takes an employee out of service (Status 0) and keeps the row, where DELETE removes it.
create function BEmployeeSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language plpgsql as $$
declare loCur refcursor;
begin
	if psAction = 'DELETE' then
		delete from BEmployee where EmployeeID = psKey;
	elsif psAction = 'DEL' then
		update BEmployee set Status = false where EmployeeID = psKey;
	elsif psAction like 'EXISTS%' then
		open loCur for select exists(select 1 from BEmployee where EmployeeID = psKey and (psAction = 'EXISTS' or Status));
	elsif psAction = 'GetRoleByEmployeeID' then
		open loCur for select * from BEmployeeRole where EmployeeID = psKey order by RoleID;
	else
		open loCur for select * from BEmployee_vw
			where case psAction when 'ONE' then EmployeeID = psKey when 'ONE2' then UserID = psKey::int
				when 'EMP_IN_DEPT' then DeptID = psKey when 'ALL' then true when 'PAGE' then true else Status end
			order by EmployeeID offset PageOffset_fn(psAction, psKey, psArg) limit PageLimit_fn(psAction, psArg);
	end if;
	return loCur;
end $$;

create function BEmployeeNewEdt_sp(psLang varchar, psAction varchar, psEmployeeID varchar, psDeptID varchar,
	psCLastName varchar, psCFirstName varchar, psEFirstName varchar, psEMidName varchar, psELastName varchar,
	pbSex boolean, psPositionID varchar, psGradeID varchar, pnPositionSeriesID int, psAssistantID varchar,
	pdBirthday timestamp, psMarriageStatus varchar, psEducationDegree varchar, pdInDate timestamp,
	pbIsExpatriate boolean, psNationality varchar, psProvinceID varchar, psCounty varchar, psEMail varchar,
	psTelephone varchar, psMobile varchar, psFax varchar, pbAbsent boolean, pbStatus boolean, psPassword varchar,
	psNote varchar, pnSiteID int, psReserve1 varchar, psReserve2 varchar, psReserve3 varchar, psReserve4 varchar,
	psReserve5 varchar, psLUpBy varchar, pdLUpDt timestamp, psNewCode varchar)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		insert into BEmployee values (psEmployeeID, psDeptID, psCLastName, psCFirstName, psEFirstName, psEMidName,
			psELastName, pbSex, psPositionID, psGradeID, pnPositionSeriesID, psAssistantID, pdBirthday, psMarriageStatus,
			psEducationDegree, pdInDate, pbIsExpatriate, psNationality, psProvinceID, psCounty, psEMail, psTelephone,
			psMobile, psFax, pbAbsent, pbStatus, psPassword, psNote, pnSiteID, psReserve1, psReserve2, psReserve3,
			psReserve4, psReserve5, psLUpBy, pdLUpDt);
	else
		update BEmployee set EmployeeID = psEmployeeID, DeptID = psDeptID, CLastName = psCLastName,
			CFirstName = psCFirstName, EFirstName = psEFirstName, EMidName = psEMidName, ELastName = psELastName,
			Sex = pbSex, PositionID = psPositionID, GradeID = psGradeID, PositionSeriesID = pnPositionSeriesID,
			AssistantID = psAssistantID, Birthday = pdBirthday, MarriageStatus = psMarriageStatus,
			EducationDegree = psEducationDegree, InDate = pdInDate, IsExpatriate = pbIsExpatriate,
			Nationality = psNationality, ProvinceID = psProvinceID, County = psCounty, EMail = psEMail,
			Telephone = psTelephone, Mobile = psMobile, Fax = psFax, Absent = pbAbsent, Status = pbStatus,
			Password = psPassword, Note = psNote, SiteID = pnSiteID, Reserve1 = psReserve1, Reserve2 = psReserve2,
			Reserve3 = psReserve3, Reserve4 = psReserve4, Reserve5 = psReserve5, LUpBy = psLUpBy, LUpDt = pdLUpDt
			where EmployeeID = coalesce(nullif(psNewCode, ''), psEmployeeID);
	end if;
end $$;

--==================================================================
-- Departments, supervisors and their links, co-supervisors
--==================================================================
-- ONE and EXISTS take a department's code or its GUID; DELETE takes the GUID.
create function DepartmentSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language plpgsql as $$
declare loCur refcursor;
begin
	if psAction = 'DELETE' then
		delete from BDepartment where GUID = psKey;
	elsif psAction = 'EXISTS' then
		open loCur for select exists(select 1 from BDepartment where psKey in (DeptCode, GUID));
	elsif psAction = 'DEPT_TREE' then
		-- the departments in tree order: each after its admin parent, with its depth below the top
		open loCur for
			with recursive Tree as (
				select GUID, DeptCode::text TreePath, 0 TreeDepth from BDepartment
				where coalesce(AdminParentDeptGuid, '') not in (select GUID from BDepartment)
				union all
				select d.GUID, t.TreePath || '/' || d.DeptCode, t.TreeDepth + 1
				from BDepartment d join Tree t on d.AdminParentDeptGuid = t.GUID)
			select d.*, t.TreeDepth from Tree t join Department d on d.GUID = t.GUID order by t.TreePath;
	else
		open loCur for select * from Department where psAction in ('ALL', 'PAGE') or psKey in (DeptCode, GUID)
			order by DeptCode offset PageOffset_fn(psAction, psKey, psArg) limit PageLimit_fn(psAction, psArg);
	end if;
	return loCur;
end $$;

-- NEW makes the GUID where none is given.
create function DepartmentNewEdt_sp(psLang varchar, psAction varchar, psGUID varchar, psDeptCode varchar,
	psCompany varchar, psCnName varchar, psEnName varchar, psEnAbbrName varchar, psAdminParentDeptGuid varchar,
	psBizParentDeptGuid varchar, psBizControlParentGuid varchar, pnBUID int, pnLevelID int, pnFunctionID int,
	pnRespCenterID int, pnExpenseTypeID int, psExpenseCode varchar, pnArtificialPersonID int,
	psSystemProfitName varchar, pnManageProfitCenterID int, pnSiteID int, pnBizFormID int, pnHRPresentNum int,
	pnHROrganizingNum int, psWorkDuty varchar, pdValidDate timestamp, pbIsActive boolean,
	pdDeptCodeValidDate timestamp, pbIsDeptCodeActive boolean, pdInvalidDate timestamp, pbHasClosed boolean,
	psVersion varchar, psRemark varchar, pbIsVirtual boolean, pbIsDashedDept boolean, psCreateBy varchar,
	pdCreateDate timestamp, psLastUpdateBy varchar, pdLastUpdateDate timestamp, pnHRPresentSupvNum int,
	pnHROrganizingSupvNum int, pbIsFunctionUnit boolean, pnFuctionUnitLevel int, pnSortIndex int,
	psNewCode varchar, psBUCode varchar)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		insert into BDepartment values (coalesce(nullif(psGUID, ''), gen_random_uuid()::varchar), psDeptCode, psCompany,
			psCnName, psEnName, psEnAbbrName, psAdminParentDeptGuid, psBizParentDeptGuid, psBizControlParentGuid, pnBUID,
			pnLevelID, pnFunctionID, pnRespCenterID, pnExpenseTypeID, psExpenseCode, pnArtificialPersonID,
			psSystemProfitName, pnManageProfitCenterID, pnSiteID, pnBizFormID, pnHRPresentNum, pnHROrganizingNum,
			psWorkDuty, pdValidDate, pbIsActive, pdDeptCodeValidDate, pbIsDeptCodeActive, pdInvalidDate, pbHasClosed,
			psVersion, psRemark, pbIsVirtual, pbIsDashedDept, psCreateBy, pdCreateDate, psLastUpdateBy,
			pdLastUpdateDate, pnHRPresentSupvNum, pnHROrganizingSupvNum, pbIsFunctionUnit, pnFuctionUnitLevel,
			pnSortIndex, psBUCode);
	else
		update BDepartment set GUID = psGUID, DeptCode = psDeptCode, Company = psCompany, CnName = psCnName,
			EnName = psEnName, EnAbbrName = psEnAbbrName, AdminParentDeptGuid = psAdminParentDeptGuid,
			BizParentDeptGuid = psBizParentDeptGuid, BizControlParentGuid = psBizControlParentGuid, BUID = pnBUID,
			LevelID = pnLevelID, FunctionID = pnFunctionID, RespCenterID = pnRespCenterID,
			ExpenseTypeID = pnExpenseTypeID, ExpenseCode = psExpenseCode, ArtificialPersonID = pnArtificialPersonID,
			SystemProfitName = psSystemProfitName, ManageProfitCenterID = pnManageProfitCenterID, SiteID = pnSiteID,
			BizFormID = pnBizFormID, HRPresentNum = pnHRPresentNum, HROrganizingNum = pnHROrganizingNum,
			WorkDuty = psWorkDuty, ValidDate = pdValidDate, IsActive = pbIsActive,
			DeptCodeValidDate = pdDeptCodeValidDate, IsDeptCodeActive = pbIsDeptCodeActive,
			InvalidDate = pdInvalidDate, HasClosed = pbHasClosed, Version = psVersion, Remark = psRemark,
			IsVirtual = pbIsVirtual, IsDashedDept = pbIsDashedDept, CreateBy = psCreateBy, CreateDate = pdCreateDate,
			LastUpdateBy = psLastUpdateBy, LastUpdateDate = pdLastUpdateDate, HRPresentSupvNum = pnHRPresentSupvNum,
			HROrganizingSupvNum = pnHROrganizingSupvNum, IsFunctionUnit = pbIsFunctionUnit,
			FuctionUnitLevel = pnFuctionUnitLevel, SortIndex = pnSortIndex, BUCode = psBUCode
			where GUID = coalesce(nullif(psNewCode, ''), psGUID);
	end if;
end $$;

-- EXISTS takes a supervisor's employee code; DETAIL and DELETEITEMS a department's GUID or a SupvID.
create function DepartmentSupervisorSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language plpgsql as $$
declare loCur refcursor;
begin
	if psAction = 'EXISTS' then
		open loCur for select exists(select 1 from DepartmentSupervisor l join Supervisor s on s.SupvID = l.SupvID
			where s.SupvEmployeeCode = psKey);
	elsif psAction = 'DETAIL' then
		open loCur for select * from DepartmentSupervisor where psKey in (DeptGUID, SupvID::varchar)
			order by DepartmentSupervisorID;
	elsif psAction = 'DELETEITEMS' then
		delete from DepartmentSupervisor where psKey in (DeptGUID, SupvID::varchar);
	else
		loCur := SelDel_fn('departmentsupervisor', 'departmentsupervisorid', psAction, psKey, psArg);
	end if;
	return loCur;
end $$;

-- NEW assigns the link id.
create function DepartmentSupervisorNewEdt_sp(psLang varchar, psAction varchar, pnDepartmentSupervisorID int,
	psDeptGUID varchar, pnSupvID int, pnSupvPostTitleCode int, pnSupvPostTypeCode int, pnAuthorizedRankID int)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		insert into DepartmentSupervisor (DeptGUID, SupvID, SupvPostTitleCode, SupvPostTypeCode, AuthorizedRankID)
			values (psDeptGUID, pnSupvID, pnSupvPostTitleCode, pnSupvPostTypeCode, pnAuthorizedRankID);
	else
		update DepartmentSupervisor set DeptGUID = psDeptGUID, SupvID = pnSupvID, SupvPostTitleCode = pnSupvPostTitleCode,
			SupvPostTypeCode = pnSupvPostTypeCode, AuthorizedRankID = pnAuthorizedRankID
			where DepartmentSupervisorID = pnDepartmentSupervisorID;
	end if;
end $$;

-- EXISTS takes an employee code; the other actions a SupvID.
create function SupervisorSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language plpgsql as $$
declare loCur refcursor;
begin
	if psAction = 'EXISTS' then
		open loCur for select exists(select 1 from Supervisor where SupvEmployeeCode = psKey);
		return loCur;
	end if;
	return SelDel_fn('supervisor', 'supvid', psAction, psKey, psArg);
end $$;

create function SupervisorNewEdt_sp(psLang varchar, psAction varchar, pnSupvID int, psSupvName varchar,
	psSupvEmployeeCode varchar, pnSupvPostCode int, psEmail varchar, pnNewCode int)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		insert into Supervisor values (pnSupvID, psSupvName, psSupvEmployeeCode, pnSupvPostCode, psEmail);
	else
		update Supervisor set SupvID = pnSupvID, SupvName = psSupvName, SupvEmployeeCode = psSupvEmployeeCode,
			SupvPostCode = pnSupvPostCode, Email = psEmail
			where SupvID = coalesce(nullif(pnNewCode, 0), pnSupvID);
	end if;
end $$;

create function BDeptCOSupvSelDel_sp(psLang varchar, psAction varchar, psKey varchar = null, psArg varchar = null)
returns refcursor language sql as $$ select SelDel_fn('bdeptcosupv', 'deptid', psAction, psKey, psArg) $$;

-- CDeptCOSupv.Save sends its DELETE here, with the dept id alone.
create function BDeptCOSupvNewEdt_sp(psLang varchar, psAction varchar, psDeptID varchar, psDeptName varchar = null,
	psSupvID varchar = null, psSupvName varchar = null, pbCOEarlier boolean = null, psNote varchar = null,
	psNewCode varchar = null)
returns void language plpgsql as $$
begin
	if psAction = 'NEW' then
		insert into BDeptCOSupv values (psDeptID, psDeptName, psSupvID, psSupvName, pbCOEarlier, psNote);
	elsif psAction = 'DELETE' then
		delete from BDeptCOSupv where DeptID = psDeptID;
	else
		update BDeptCOSupv set DeptID = psDeptID, DeptName = psDeptName, SupvID = psSupvID, SupvName = psSupvName,
			COEarlier = pbCOEarlier, Note = psNote
			where DeptID = coalesce(nullif(psNewCode, ''), psDeptID);
	end if;
end $$;

--==================================================================
-- Hierarchy, by a department's admin parent; departments are named by their codes
--==================================================================
-- DeptChain_fn: a department and all above it, with its depth above the department (0 for itself).
create function DeptChain_fn(psDept varchar) returns table (ChainDept varchar, ChainLevel int, ChainDepth int)
language sql as $$
	with recursive Chain as (
		select GUID, DeptCode, LevelID, AdminParentDeptGuid, 0 Depth from BDepartment where DeptCode = psDept
		union all
		select d.GUID, d.DeptCode, d.LevelID, d.AdminParentDeptGuid, c.Depth + 1
		from BDepartment d join Chain c on d.GUID = c.AdminParentDeptGuid)
	select DeptCode, LevelID, Depth from Chain $$;

-- IsChildDept_fn: 1 where the child is the parent itself or lies below it, else 0.
create function IsChildDept_fn(psChild varchar, psParent varchar) returns int language sql as
	$$ select case when exists(select 1 from DeptChain_fn(psChild) where ChainDept = psParent) then 1 else 0 end $$;

-- GetSelfAllChildDeptID_fn: the department and all below it, comma-separated, itself first.
create function GetSelfAllChildDeptID_fn(psDept varchar) returns varchar language sql as $$
	with recursive Tree as (
		select GUID, DeptCode, 0 Depth from BDepartment where DeptCode = psDept
		union all
		select d.GUID, d.DeptCode, t.Depth + 1 from BDepartment d join Tree t on d.AdminParentDeptGuid = t.GUID)
	select coalesce(string_agg(DeptCode, ',' order by Depth, DeptCode), '') from Tree $$;

-- GetDeptStringByDept_fn, GetDeptStringByDeptCode_fn: the department and all above it, comma-separated,
-- from the top down.
create function GetDeptStringByDept_fn(psDept varchar) returns varchar language sql as
	$$ select coalesce(string_agg(ChainDept, ',' order by ChainDepth desc), '') from DeptChain_fn(psDept) $$;

create function GetDeptStringByDeptCode_fn(psDeptCode varchar) returns varchar language sql as
	$$ select GetDeptStringByDept_fn(psDeptCode) $$;

-- GetDeptStringByDept_sp: "level:dept," for each level, the department of the chain at that level or NODEPT;
-- empty for an unknown department.
create function GetDeptStringByDept_sp(psLang varchar, psDept varchar) returns varchar language sql as $$
	select case when exists(select 1 from BDepartment where DeptCode = psDept) then
		string_agg(l.LevelID || ':' || coalesce((select ChainDept from DeptChain_fn(psDept) where ChainLevel = l.LevelID
			order by ChainDepth limit 1), 'NODEPT') || ',', '' order by l.LevelID)
		else '' end
	from BDeptLevel l $$;

--==================================================================
-- Supervisor chain, by an employee and a level (the department's LevelID)
--==================================================================
-- GetDeptID_fn: the department at that level on the employee's chain, '' for none.
create function GetDeptID_fn(psEmpID varchar, pnLevel int) returns varchar language sql as $$
	select coalesce((select c.ChainDept from BEmployee e, DeptChain_fn(e.DeptID) c
		where e.EmployeeID = psEmpID and c.ChainLevel = pnLevel order by c.ChainDepth limit 1), '') $$;

create function GetSupvID_sp(psLang varchar, psEmpID varchar, pnLevel int) returns varchar language sql as $$
	select coalesce((select EmpNo from DepartSupervisor_vw where DeptID = GetDeptID_fn(psEmpID, pnLevel)
		order by DepartmentSupervisorID limit 1), '') $$;

create function GetSupvIDs_sp(psLang varchar, psEmpID varchar, pnLevel int) returns varchar language sql as $$
	select coalesce(string_agg(EmpNo, ',' order by DepartmentSupervisorID), '') from DepartSupervisor_vw
	where DeptID = GetDeptID_fn(psEmpID, pnLevel) $$;

-- GetSupvIDString_sp: "level:supervisor;" for each department on the employee's chain, empty for an unknown employee.
create function GetSupvIDString_sp(psLang varchar, psEmpID varchar) returns varchar language sql as $$
	select coalesce(string_agg(c.ChainLevel || ':' || coalesce(d.SupvID, '') || ';', '' order by c.ChainLevel), '')
	from BEmployee e cross join DeptChain_fn(e.DeptID) c join Department d on d.DeptCode = c.ChainDept
	where e.EmployeeID = psEmpID $$;

create function IsDeptSupervisor_fn(psEmpID varchar, pnLevel int) returns boolean language sql as $$
	select exists(select 1 from DepartSupervisor_vw where DeptID = GetDeptID_fn(psEmpID, pnLevel) and EmpNo = psEmpID) $$;

--==================================================================
-- Co-supervisor rules
--==================================================================
-- DeptIsChildOf..._fn: 1 where the department lies in the unit of that code: MPB, BF, MPEG;
-- MpegNotOther: in MPEG but not in its MPEG_OTHER unit.
create function DeptIsChildOfMPB_fn(psDept varchar) returns int language sql as
	$$ select IsChildDept_fn(psDept, 'MPB') $$;

create function DeptIsChildOfBF_fn(psDept varchar) returns int language sql as
	$$ select IsChildDept_fn(psDept, 'BF') $$;

create function DeptIsChildOfMpeg_fn(psDept varchar) returns int language sql as
	$$ select IsChildDept_fn(psDept, 'MPEG') $$;

create function DeptIsChildOfMpegNotOther_fn(psDept varchar) returns int language sql as
	$$ select IsChildDept_fn(psDept, 'MPEG') * (1 - IsChildDept_fn(psDept, 'MPEG_OTHER')) $$;

-- CoveringCOSupv_fn: the co-supervisor record covering a department: one on the department or above it,
-- other than ZHOU_BIAN, the nearest first; else ZHOU_BIAN's.
create function CoveringCOSupv_fn(psDept varchar) returns setof BDeptCOSupv language sql as $$
	select s.* from BDeptCOSupv s left join DeptChain_fn(psDept) c on c.ChainDept = s.DeptID
	where s.DeptID = 'ZHOU_BIAN' or c.ChainDept is not null
	order by s.DeptID = 'ZHOU_BIAN', c.ChainDepth limit 1 $$;

create function IsDeptCoEarlier_fn(psDept varchar) returns boolean language sql as
	$$ select COEarlier from CoveringCOSupv_fn(psDept) $$;

create function GetDeptCoSupv_fn(psDept varchar) returns varchar language sql as
	$$ select SupvID from CoveringCOSupv_fn(psDept) $$;
